/*
 * Drop area frame, plus a check of whether a dragged object may be dropped.
 */
using System.Drawing;

namespace Telerik.WinControls.Docking
{
	public interface IDropTarget
	{
		Rectangle DropTargetFrame { get; }
		bool IsDropAllowed(object draggedInstance);
	}
}
