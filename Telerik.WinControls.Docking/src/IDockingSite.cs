/*
 * Contract for a container area that holds dockable windows inside a host control and form and
 * docks, floats, shows, hides or removes them or sets them as documents. It reports its kind,
 * whether it is empty, its active window, and whether a mouse position lies over its docking area.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Telerik.WinControls.Docking
{
	public interface IDockingSite
	{
		Rectangle DockingArea { get; }
		bool IsEmpty { get; }
		DockableWindowCollection ManagedDockables { get; }
		Control Host { get; }
		Form HostForm { get; }
		DockingSiteType DockingSiteType { get; }
		IDockManager DockingManager { get; set; }

		void SetDock(IDockable dockable, DockPosition dockPosition);
		void SetDock(IDockable dockable, IDockable host, DockPosition dockPosition);
		void SetDocument(IDockable dockable);
		void Float(IDockable dockable);
		void Show(IDockable dockable);
		void Hide(IDockable dockable);
		void Hide(IDockable dockable, bool autoHide);
		void Remove(IDockable dockable);

		IDockable Active { get; }

		bool IsOverDockingArea(Point mousePosition);

		/// <summary>
		/// LoadState and SaveState pass the site state as an untyped object.
		/// </summary>
		void LoadState(object state);
		object SaveState();
	}
}
