/*
 * Contract for a drag session: BeginDrag starts with a dragged item and a presenter, Drag takes
 * mouse positions, EndDrag or CancelDrag finishes, and Dragging and DraggedInstance report the
 * current state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Docking
{
	public interface IDragManager : IDisposable
	{
		void BeginDrag(Point mousePosition, IDraggable draggedInstance, ILayoutPresenter presenter);
		/// <summary>
		/// This overload adds a flag that asks for an immediate drag.
		/// </summary>
		void BeginDrag(Point mousePosition, IDraggable draggedInstance, ILayoutPresenter presenter, bool immediateDrag);
		void CancelDrag();
		void Drag(Point mousePosition);
		void EndDrag(Point mousePosition);

		bool Dragging { get; }
		IDraggable DraggedInstance { get; }
	}
}
