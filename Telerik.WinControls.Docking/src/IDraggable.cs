/*
 * Draggable item with its drag manager, begin and end callbacks, and a frame.
 */
using System.Drawing;

namespace Telerik.WinControls.Docking
{
	public interface IDraggable
	{
		IDragManager DragManager { get; set; }
		void OnDragBegan();
		void OnDragEnded();
		Rectangle DragableFrame { get; }
	}
}
