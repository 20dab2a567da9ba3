using System;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Desribes the basic signature of an inverter. Although inverters may be totally different
    /// from each other, this class provides the mechanism to serve them all implementing the same
    /// signature.
    /// <list type="number">Derive the inverter class from 'Inverter', which implements the
    /// base class for an inverter instance.</list>
    /// </summary>
    public interface IInverter : ILoggable
    {
        #region Events

        /// <summary>
        /// Occurs when the inverter status changed.
        /// </summary>
        event EventHandler<InverterStatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// Occurs when an inverter setting changed.
        /// </summary>
        event EventHandler<InverterSettingChangedEventArgs> SettingChanged;

        #endregion 

        #region Public Methods

        /// <summary>
        /// (Re-)Initializes an inverter.
        /// </summary>
        /// <param name="identification">The inverter indification.</param>
        /// <param name="type">The inverter type.</param>
        void Initialize(InverterIdentification identification, IInverterType type);

        /// <summary>
        /// (Re-)Initializes an inverter as being a child of a group.
        /// </summary>
        /// <param name="parent">The group the inverter is a child of.</param>
        void Initialize(IInverter parent);

        /// <summary>
        /// (Re-)Initializes an inverter, assign it to a physical port.
        /// </summary>
        /// <param name="port">The port the inverter is connected to.</param>
        void Initialize(IPort port);

        /// <summary>
        /// (Re-)Initializes an inverter, assign it to a protocol to communicate by.
        /// </summary>
        /// <param name="protocol">The port the inverter is connected to.</param>
        void Initialize(IProtocol protocol);

        /// <summary>
        /// (Re-)Initializes an inverter, assign it to a configuration used by the inverter.
        /// </summary>
        /// <param name="configuration">The port the inverter is connected to.</param>
        void Initialize(ConfigurationValueCollection configuration);
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets/Sets the inverter identification.
        /// </summary>
        InverterIdentification Identification { get; set; }

        /// <summary>
        /// Gets the inverter type.
        /// </summary>
        IInverterType Type { get; }

        /// <summary>
        /// Gets the parent group the inverter is placed in, or null when the inverter is not part of a grroup.
        /// </summary>
        IInverter Parent { get; }

        /// <summary>
        /// Gets the port instance to which the inverter is connected to and communicates with.
        /// </summary>
        IPort Port { get; }

        /// <summary>
        /// Gets the protocol instance used by the inverter to exchange commands.
        /// </summary>
        IProtocol Protocol { get; }

        /// <summary>
        /// Gets/set the configuration used to communicate about.
        /// </summary>
        ConfigurationValueCollection Configuration { get; set; }

        /// <summary>
        /// Gets the status of the inverter.
        /// </summary>
        InverterStatus Status { get; }

        /// <summary>
        /// Gets the value indicating if the inverter has settings that were changed but are not
        /// yet stored into inverter memory. Set to true with 'UpdateSetting', set to false with
        /// 'StoreSettings' and 'ResetSettings'.
        /// </summary>
        bool HasUnstoredChanges { get; }


        #endregion

        #region Public methodes

        /// <summary>
        /// Sets the status directly, outside the Connect and Disconnect flow.
        /// </summary>
        void SetStatus(InverterStatus status);

        /// <summary>
        /// Opens a connection with an inverter.
        /// </summary>
        void Connect();

        /// <summary>
        /// Closes a connection with an inverter.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Echoes a inverter to identify whether it exists on a port. All ports are polled by an
        /// echo request to find the installed inverters.
        /// </summary>
        /// <returns>True when an inverter responded, otherwise false.</returns>
        bool Echo();

        /// <summary>
        /// Waits for a pending echo to finish; the overloads take a time limit in milliseconds or
        /// as a TimeSpan.
        /// </summary>
        void WaitEcho();
        void WaitEcho(double milliseconds);
        void WaitEcho(TimeSpan timeSpan);
        /// <summary>
        /// True when the command completed successfully.
        /// </summary>
        bool ExecuteCommand(ICommand command);

        /// <summary>
        /// Reads a loaded setting value by id; the typed overload converts it, and the defaultValue
        /// overload supplies a value to use when there is none.
        /// </summary>
        object GetSettingValueValue(string id);
        T GetSettingValueValue<T>(string id);
        T GetSettingValueValue<T>(string id, T defaultValue);

        /// <summary>
        /// Returns the whole setting value object rather than only its value.
        /// </summary>
        InverterSettingValue GetSettingValueSetting(string id);

        /// <summary>
        /// Maps a setting id to the id under which its value is kept.
        /// </summary>
        string GetSettingValueId(string settingID);

        /// <summary>
        /// Updates a setting value in the settings maintained by the inverter.
        /// </summary>
        /// <param name="id">The id of the setting to change.</param>
        /// <param name="value">The value to change to.</param>
        /// <param name="store">When true it will store the updated settings immediatly when updated otherwise false.</param>
        void UpdateSetting(string id, object value);
        /// <summary>
        /// Passing true for store also writes the change to inverter memory straight away.
        /// </summary>
        void UpdateSetting(string id, object value, bool store);

        /// <summary>
        /// Just sets a setting value value. It does not store it, even not in dictionary, it just uses it.
        /// </summary>
        /// <param name="settingValue">The setting value object.</param>
        void SetSetting(InverterSettingValue settingValue);
        /// <summary>
        /// When setChanged is true, the value is also marked as changed.
        /// </summary>
        void SetSetting(InverterSettingValue settingValue, bool setChanged);

        /// <summary>
        /// Loads all the inverter settings supported by an inverter instance. All the supported
        /// settings would be loaded based on the SettingID property collected from an inverter
        /// type instance.
        /// </summary>
        void LoadSettings();
        /// <summary>
        /// Passing true for enforce loads again even when settings are already present; async runs
        /// the load asynchronously.
        /// </summary>
        void LoadSettings(bool enforce);
        void LoadSettings(bool enforce, bool async);
        /// <summary>
        /// Loads a specified set of inverter setting onto the inverter instance. A specified
        /// collection of id's, included in the call itsself, indicate the inverter settings to
        /// load. This method is useful for loading a group setting or part of the settings for
        /// profiling purposes.
        /// </summary>
        /// <param name="ids">The id's to load.</param>
        void LoadSettings(params string[] ids);
        /// <summary>
        /// The same enforce and async options as the other overloads, applied only to the listed
        /// ids.
        /// </summary>
        void LoadSettings(bool enforce, params string[] ids);
        void LoadSettings(bool enforce, bool async, params string[] ids);

        /// <summary>
        /// Stores the settings in the memory of the inverter instance. This will trigger the storing
        /// of all the settings destined to the inverter to empty the local 'unstored changes' cache.
        /// </summary>
        void StoreSettings();
        /// <summary>
        /// When updatedOnly is true, only settings marked as updated are stored.
        /// </summary>
        void StoreSettings(bool updatedOnly);

        /// <summary>
        /// Undo the changes which are not stored into memory yet.
        /// </summary>
        void UndoSettings();

        /// <summary>
        /// Clears the unstored-changes flag without writing anything to the inverter.
        /// </summary>
        void ResetUnstoredChanges();
        #endregion
    } // interface IInverter
}
