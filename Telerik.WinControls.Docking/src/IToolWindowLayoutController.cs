/*
 * Layout controller for tool windows, with visibility switches for the caption, tab strip and
 * buttons, its DockableTab, and an integer minimum size.
 */
namespace Telerik.WinControls.Docking
{
	public interface IToolWindowLayoutController : ILayoutController
	{
		bool CaptionVisible { get; set; }
		DockableTab DockableTab { get; }
		bool TabStripVisible { get; set; }
		bool CloseButtonVisible { get; set; }
		bool HideButtonVisible { get; set; }
		bool DropDownButtonVisible { get; set; }
		int MinSize { get; set; }
	}
}
