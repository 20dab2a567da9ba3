using System;

namespace Telerik.WinControls.Docking
{
    /// <summary>
    /// Provides data for the DockStateChanged, TabDocumentChanged events.
    /// </summary>
    public class DockingChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The defaults apply only to the parameterless constructor, which gives Default for both
        /// states and a null DockObject.
        /// </summary>
        private DockState dockableState = DockState.Default;
        private DockState previousState = DockState.Default;
        private IDockable dockObject = null;

        /// <summary>
        /// Initializes an instance of the DockingChangedEventArgs class.
        /// </summary>
        /// <param name="dockableState"></param>
        public DockingChangedEventArgs(DockState dockableState, DockState previousState, IDockable dockObject)
        {
            // The order of the arguments is target state, then previous state; swapping them
            // reverses what handlers see as the transition.
            this.dockableState = dockableState;
            this.previousState = previousState;
            this.dockObject = dockObject;
        }

        /// <summary>
        /// Initializes an instance of the DockingChangedEventArgs class.
        /// </summary>
        public DockingChangedEventArgs()
        {
        }

        /// <summary>
        /// Gets the specifies the current state of the dockable object.
        /// </summary>
        public DockState DockState
        {
            // This is the requested or new state; the previous state is kept apart in
            // PreviousDockableState.
            get { return this.dockableState; }
        }

        /// <summary>
        /// Gets the specifies the previous state of the dockable object.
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
