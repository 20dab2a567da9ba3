using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes the signature of a protocol.
    /// </summary>
    public interface IProtocol : IIdentifier
    {
        #region Public Methods
        /// <summary>
        /// Determines the support indication of a specific interface and inverter identification combination.
        /// </summary>
        /// <param name="inverterInterface">The inverter interface to inspect.</param>
        /// <param name="identification">The inverter identification to inspect.</param>
        /// <returns>A value indicating what kind of support this protocol provides for the given inverter interface and inverter identification combination.</returns>
        SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification);

        /// <summary>
        /// Creates a finder instance to discover inverter instances over the given port using this communication method.
        /// </summary>
        /// <param name="port">The port instance to discover.</param>
        /// <param name="configuration">The configuration settings needed by the protocol to communicate.</param>
        /// <returns>A communication agent instance for discovering inverter instances.</returns>
        IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration);

        ///<summary>
        /// Creates a tester instance to start a self test for an inverter instance.
        ///</summary>
        /// <param name="inverter">The inverter instance to start the selftest.</param>
        ///<returns>A tester instance for reading selftest values.</returns>
        IInverterSelfTester CreateTester(IInverter inverter);

        /// <summary>
        /// Creates a firmware downloader instance to update the firmware of an inverter instance.
        /// </summary>
        /// <param name="inverter">The inverter instance to update.</param>
        /// <param name="port">The port instance the inverter is connected to.</param>
        /// <param name="configuration">The configuration settings needed by the protocol to communicate.</param>
        /// <returns>A firmware downloader instance.</returns>
        IFirmwareDownloader CreateFirmwareUpdater(IInverter inverter, IPort port, ConfigurationValueCollection configuration);

        /// <summary>
        /// Creates an installer instance to install an inverter instance.
        /// </summary>
        /// <param name="invertre">The inverter instance to start the installation.</param>
        /// <returns>A installer instance.</returns>
        IInverterInstaller CreateInverterInstaller(IInverter invertre);

        /// <summary>
        /// Creates an error log reader instance to gain informanion from a inverter's
        /// error logging mechanism.
        /// </summary>
        /// <param name="inverter">The inverter instance.</param>
        /// <returns>A reader instance.</returns>
        IErrorLogReader CreateErrorLogReader(IInverter inverter);

        /// <summary>
        /// Opens a connection with an inverter over this communication method.
        /// </summary>
        /// <param name="inverter">The inverter instance to open a connection with.</param>
        /// <param name="connection">The connection instance to open.</param>
        void Connect(IInverter inverter, IConnection connection);

        /// <summary>
        /// Closes a connection with an inveter.
        /// </summary>
        /// <param name="inverter">The inverter instance to close a connection with.</param>
        /// <param name="connection">The connection instance to close.</param>
        void Disconnect(IInverter inverter, IConnection connection);

        /// <summary>
        /// Echoes an inverter to identify whether it exists on a connection. All ports are polled by an echo request to find the installed inverters.
        /// </summary>
        /// <param name="inverter">The inverter instance to whom an echo is issued to.</param>
        /// <returns>True when an inverter responded, otherwise false.</returns>
        bool Echo(IInverter inverter);

        /// <summary>
        /// Loads a single setting off the inverter.
        /// </summary>
        /// <param name="inverter">The inverter to load the setting from.</param>
        /// <param name="setting">The setting to load.</param>
        void LoadSetting(IInverter inverter, InverterSetting setting);

        /// <summary>
        /// Loads all of the indicated settings from an inverter.
        /// </summary>
        /// <param name="inverter">The inverter to load the settings from.</param>
        /// <param name="settings">The settings to load.</param>
        void LoadSettings(IInverter inverter, InverterSettingCollection settings);
        /// <summary>
        /// When async is true, the settings are loaded asynchronously.
        /// </summary>
        void LoadSettings(IInverter inverter, InverterSettingCollection settings, bool async);

        /// <summary>
        /// Stores an indicated setting into an inverter.
        /// </summary>
        /// <param name="inverter">The inverter to store the setting to.</param>
        /// <param name="value">The setting value containing the id of the setting and corresponding value.</param>
        void StoreSetting(IInverter inverter, InverterSettingValue value);

        /// <summary>
        /// Stores indicated settings into an inverter.
        /// </summary>
        /// <param name="inverter">The inverter to store the settings to.</param>
        /// <param name="values">The setting values containing the id's of the settings and corresponding values.</param>
        void StoreSettings(IInverter inverter, InverterSettingValueCollection values);

        /// <summary>
        /// Creates an inverter command to read an indicated setting value from an inverter when it gets executed.
        /// </summary>
        /// <param name="inverter">The inverter from which to load this setting.</param>
        /// <param name="setting">The setting to load.</param>
        /// <returns>An ICommand instance used to send data to the inverter.</returns>
        ICommand CreateSettingReadCommand(IInverter inverter, InverterSetting setting);

        /// <summary>
        /// Builds a write command from a setting value, from a setting and its value, or from a
        /// setting and a raw value.
        /// </summary>
        ICommand CreateSettingWriteCommand(IInverter inverter, InverterSettingValue value);
        ICommand CreateSettingWriteCommand(IInverter inverter, InverterSetting setting, InverterSettingValue value);
        ICommand CreateSettingWriteCommand(IInverter inverter, InverterSetting setting, object value);

        /// <summary>
        /// Sends a value for one setting to every inverter on the port at once.
        /// </summary>
        void SendBroadcast(IPort port, string id, object value);

        /// <summary>
        /// Looks up how a setting is read and written for this inverter.
        /// </summary>
        ISettingImplementation FindSettingImplementation(IInverter inverter, string id);

        /// <summary>
        /// Describes the inverters this protocol can communicate with.
        /// </summary>
        InverterInfoCollection GetInfo();

        #endregion
    }
}
