using System;
using System.Collections.Generic;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// Interface defining the functions that a view tab must implement
    /// </summary>
    public interface IViewTabControl
    {
        /// <summary>
        /// Raised when the tab's values change, so a host can track unsaved edits.
        /// </summary>
        event EventHandler Changed;

        /// <summary>
        /// Provides the tab an opportunity to set itself up for display
        /// </summary>
        /// <param name="inverter">The inverter the view belongs to</param>
        /// <param name="view">The view for editing</param>
        void Initialize(IInverter inverter, View view);

        /// <summary>
        /// Gets the inverter being edited
        /// </summary>
        IInverter Inverter { get; }

        /// <summary>
        /// Gets the view being edited
        /// </summary>
        View View { get; }

        /// <summary>
        /// Gets a value indicating if this view has had values changed for it
        /// </summary>
        bool HasChanged { get; }

        /// <summary>
        /// Refreshes the values for all controls in this view
        /// </summary>
        void RefreshValues();

        /// <summary>
        /// Refreshes the values for all controls in this view
        /// </summary>
        /// <param name="enforce">Enforces a refresh even if one is in progress</param>
        void RefreshValues(bool enforce);

        /// <summary>
        /// Stores any changed values back onto the inverter
        /// </summary>
        void StoreValues();

        /// <summary>
        /// Editors register here so the tab can refresh and store them together; GetEditorControls
        /// returns the registered set.
        /// </summary>
        void RegisterEditorControl(IViewEditorControl editor);
        /// <summary>
        /// Yields the editors registered through RegisterEditorControl, the set that refresh and
        /// store act on.
        /// </summary>
        IEnumerable<IViewEditorControl> GetEditorControls();

        /// <summary>
        /// Called by an editor when its value is changed
        /// </summary>
        /// <param name="sender">The editor performing the change</param>
        /// <param name="e">Not used</param>
        void OnEditorValueChanged(object sender, EventArgs e);

        /// <summary>
        /// Editors call this on double-click, alongside OnEditorValueChanged, passing themselves as
        /// sender.
        /// </summary>
        void OnEditorDoubleClick(object sender, EventArgs e);

    }
}
