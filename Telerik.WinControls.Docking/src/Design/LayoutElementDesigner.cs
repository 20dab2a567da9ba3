using System.Windows.Forms.Design;

namespace Telerik.WinControls.Docking.Design
{
	/// <summary>
	/// The designer of the dock windows (DockPanel, DocumentPane): a parent control designer, so
	/// controls can be dropped into a window on the design surface.
	/// </summary>
	public class LayoutElementDesigner : ParentControlDesigner
	{
	}
}
