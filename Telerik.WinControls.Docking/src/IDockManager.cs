/*
 * Contract for the object that tracks docking sites and the dockable windows they hold, marks one
 * site as primary and moves windows by docking, floating, showing, hiding or removing them. It
 * declares changing and changed events for docking state, switches for floating, hiding, dragging,
 * docking and guides, and a replaceable drag manager. Floating sites are created by overloads that
 * take nothing, screen bounds, or a position and size, and are released through
 * DisposeFloatingSite.
 */
using System.Drawing;
using System.Collections.Generic;

namespace Telerik.WinControls.Docking
{
	public interface IDockManager
	{
		event DockingChangedEventHandler DockingStateChanged;
		event DockingChangingEventHandler DockingStateChanging;

		List<IDockingSite> DockingSites { get; }
		IDockingSite PrimarySite { get; }

		/// <summary>
		/// This overload filters the managed windows by DockState, while the parameterless overload
		/// returns them without a filter.
		/// </summary>
		DockableWindowCollection GetManagedDockables(DockState state);
		DockableWindowCollection GetManagedDockables();

		IDragManager DragManager { get; set; }

		bool EnableDockingGuides { get; set; }
		bool AllowFloating { get; set; }
		bool AllowHiding { get; set; }
		bool AllowDrag { get; set; }
		bool AllowDocking { get; set; }
		bool IsDesignMode { get; }

		/// <summary>
		/// The three overloads place a window by position alone, inside a given site, or relative
		/// to a host window.
		/// </summary>
		void SetDock(IDockable window, DockPosition dockPosition);
		void SetDock(IDockable window, IDockingSite site, DockPosition dockPosition);
		void SetDock(IDockable window, IDockable host, DockPosition dockPosition);
		void Float(IDockable window);
		void Show(IDockable window);
		void Hide(IDockable window);
		void Hide(IDockable window, bool autoHide);
		void Remove(IDockable window);

		IDockingSite CreateFloatingSite();
		IDockingSite CreateFloatingSite(IDockable dockable, Rectangle screenBounds);
		IDockingSite CreateFloatingSite(IDockable dockable, Point position, 
			Size size);

		bool DisposeFloatingSite(IDockingSite site);
	}
}
