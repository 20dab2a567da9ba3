using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Core.BinaryParser
{
    /// <summary>
    /// Pairs a data description of a binary file with the setting and the protocol implementation
    /// that decode its field.
    /// </summary>
    public class SettingImplementationDescriptionTripple
    {
        public SettingImplementationDescriptionTripple(InverterSetting setting, ISettingImplementation implementation, DataDescription description)
        {
            this.Setting = setting;
            this.Implementation = implementation;
            this.Description = description;
        }

        public InverterSetting Setting { get; private set; }

        public ISettingImplementation Implementation { get; private set; }

        public DataDescription Description { get; private set; }
    }
}
