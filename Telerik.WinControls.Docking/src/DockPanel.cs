using System.ComponentModel;
using Telerik.WinControls.Docking.Design;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// A tool window: a dock window that is docked at an edge, floated, auto-hidden or hidden.
	/// </summary>
	[ToolboxItem(false)]
	[Designer(typeof(LayoutElementDesigner))]
	public class DockPanel : DockWindow
	{
		/// <summary>Initializes a new instance of the DockPanel class, with the caption "DockPanel".</summary>
		public DockPanel()
		{
			this.text = "DockPanel";
		}
	}
}
