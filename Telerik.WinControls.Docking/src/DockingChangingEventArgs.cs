using System.ComponentModel;

namespace Telerik.WinControls.Docking
{
    /// <summary>
    /// Provides data for the DockStateChanging, TabDocumentChanging event.
    /// </summary>
    public class DockingChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// The parameterless constructor leaves both states at Default and DockObject null, so
        /// handlers must allow a null object.
        /// </summary>
        private DockState dockableState = DockState.Default;
        private DockState previousState = DockState.Default;
        private IDockable dockObject = null;

        /// <summary>
        /// Initializes a new instance of the DockingChangingEventArgs class.
        /// </summary>
        /// <param name="dockableState"></param>
        public DockingChangingEventArgs(DockState dockableState, DockState previousState, IDockable dockObject)
        {
            // Target state comes first, then the state being left; Cancel, from CancelEventArgs,
            // starts false.
            this.dockableState = dockableState;
            this.previousState = previousState;
            this.dockObject = dockObject;
        }

        /// <summary>
        /// Initializes a new instance of the DockingChangingEventArgs class.
        /// </summary>
        public DockingChangingEventArgs()
        {
        }

        /// <summary>
        /// Gets the specifies the current state of the dockable object.
        /// </summary>
        public DockState DockableState
        {
            // This is the requested state, and it is not yet applied while the event is raised,
            // since handlers can still cancel it.
            get { return this.dockableState; }
        }

        /// <summary>
        /// Gets the specifies the PreviousState state of the dockable object.
        /// </summary>
        public DockState PreviousDockableState
        {
            get { return this.previousState; }
        }

        /// <summary>
        /// Gets the the dockable object.
        /// </summary>
        public IDockable DockObject
        {
            get { return this.dockObject; }
        }
    }
}
