/*
 * A menu item that carries the DockState it stands for; DockContextMenu's click handler reads it
 * to request a docking-state change.
 */
using Telerik.WinControls.UI;

namespace Telerik.WinControls.Docking
{
	public class DockMenuItem : RadMenuItem
	{
		private DockState dockState;

		public DockMenuItem(DockState dockState)
		{
			this.dockState = dockState;
		}

		public DockMenuItem(DockState dockState, string text)
		{
			this.dockState = dockState;
			Text = text;
		}

		public DockState DockState
		{
			get
			{
				return dockState;
			}

			set
			{
				dockState = value;
			}
		}
	}
}
