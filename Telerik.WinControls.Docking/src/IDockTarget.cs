/*
 * Drop target that also presents layout and reports its manager, its site and its dock position.
 */
namespace Telerik.WinControls.Docking
{
	public interface IDockTarget : IDropTarget, ILayoutPresenter
	{
		IDockManager DockManager { get; }
		IDockingSite DockingSite { get; }
		DockPosition DockPosition { get; }

		DockPosition GetSuggestedDockPosition(DockPosition dockPosition);
	}
}
