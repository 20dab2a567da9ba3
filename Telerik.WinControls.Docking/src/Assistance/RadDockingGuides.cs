using System.ComponentModel;
using System.Drawing;
using Telerik.WinControls.Docking.Assistance;

namespace Telerik.WinControls.UI
{
	/// <summary>
	/// A control hosting the docking guides element, whose image primitives a theme can fill with
	/// guide images; the docking guide windows read their images from it.
	/// </summary>
	[ToolboxItem(false)]
	public class RadDockingGuides : RadControl
	{
		private RadDockingGuidesElement guidesElement;

		public RadDockingGuidesElement GuidesElement
		{
			get
			{
				this.EnsureChildItems();
				return this.guidesElement;
			}
		}

		protected override Size DefaultSize
		{
			get { return new Size(88, 88); }
		}

		protected override void CreateChildItems(RadElement parent)
		{
			this.guidesElement = new RadDockingGuidesElement();
			this.RootElement.Children.Add(this.guidesElement);
			base.CreateChildItems(parent);
		}
	}
}
