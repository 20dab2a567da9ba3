/*
 * Event data for a completed tab change: it carries the tab that changed and exposes that tab's
 * element as DockWindow.
 */
using System;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// Occurs when a tab changes, whether by user intervention or when setting the <see cref="DockableTabStrip.SelectedTab"/> property.
	/// </summary>
    public class DockTabChangedEventArgs : EventArgs
	{
		private DockableTab tab;

        public DockTabChangedEventArgs( DockableTab tab )
        {
            this.tab = tab;
        }

        /// <summary>
        /// This constructor leaves the tab null, so Tab returns null.
        /// </summary>
        public DockTabChangedEventArgs()
        {
        }

        /// <summary>
        /// Gets the updated <see cref="DockableTab"/> object.
        /// </summary>
        public DockableTab Tab
        {
            get
            {
                return tab;
            }
        }

        /// <summary>
        /// Gets the <see cref="DockWindow"/> that is focused when the event occurs.
        /// </summary>
        public IDockable DockWindow
        {
            // Reads tab.Element, so it needs an instance built with the constructor that takes a
            // tab.
            get
            {
                return tab.Element;
            }
        }
	}
}
