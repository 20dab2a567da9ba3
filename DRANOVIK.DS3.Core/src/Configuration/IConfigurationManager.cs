/*
 * Declares the operations for creating, loading, unloading and storing a user configuration,
 * either at a default location or at a named file. It also tracks the configuration's state and
 * looks up an inverter, or its registration, by integer address.
 */
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Configuration
{
    public interface IConfigurationManager
    {
        UserConfiguration NewUserConfiguration();

        UserConfiguration LoadUserConfiguration();
        void UnloadUserConfiguration();

         UserConfiguration LoadUserConfiguration(string userConfigurationFileName);

        bool DefaultConfigurationExists { get; }

        void StoreUserConfiguration();

        void StoreUserConfiguration(string userConfigurationFileName);

        ConfigurationState ConfigurationState { get; set; }

        IInverter GetInverterAtAddress(int address);

        IInverterRegistration GetRegistrationFormAddress(int address);

        void UpdateConfiguration(InverterIdentification identification);
    }
}
