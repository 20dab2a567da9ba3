/*
 * Cancelable event data for a tab change that is about to happen: handlers can set the Cancel flag
 * inherited from CancelEventArgs and read the tab and its element.
 */
using Telerik.WinControls;

namespace Telerik.WinControls.Docking
{
    /// <summary>
    /// Occurs when <see cref="DockableTab.SelectedTab"/> property is set, whether by user intervention or programmatically.
    /// </summary>
    public class DockTabChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        private DockableTab tab;

        public DockTabChangingEventArgs( DockableTab tab )
        {
            this.tab = tab;
        }

        /// <summary>
        /// This constructor leaves the tab null, so Tab returns null.
        /// </summary>
        public DockTabChangingEventArgs()
        {
        }

        /// <summary>
        /// Gets the <see cref="DockableTab"/> that is being changed.
        /// </summary>
        public DockableTab Tab
        {
            get
            {
                return tab;
            }
        }

        /// <summary>
        /// Gets the <see cref="DockWindow"/> that is being changed.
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
