// Stand-in for the Telerik WinControls UI controls, written from the call sites in this repository only.
// A context menu component: its items, shown by its drop-down menu.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
	public class RadContextMenu : Component
	{
		private readonly RadDropDownMenu dropDown = new RadDropDownMenu();

		public RadItemCollection Items
		{
			get { return this.dropDown.Items; }
		}

		/// <summary>The menu that shows the items (for instance as a tree node's context menu).</summary>
		public RadDropDownMenu DropDown
		{
			get { return this.dropDown; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.dropDown.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
