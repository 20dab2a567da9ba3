/*
 * Sends an empty request, then copies the reply value decoded by the base into the attached
 * inverter's AC firmware revision, so the definition files chosen by revision follow the device.
 */
using DRANOVIK.DS3.Core.Inverters;


namespace DRANOVIK.DS3.Protocols.Common.Commands
{
    public class FirmwareVersionSettingCommand : BaseVersionSettingCommand
    {
        public FirmwareVersionSettingCommand()
        {
        }

        public FirmwareVersionSettingCommand(IInverter inverter, InverterSetting setting)
            : base(inverter, setting)
        { }

        protected override void DeserializeCommandDataInternal(byte[] bytes)
        {
            base.DeserializeCommandDataInternal(bytes);
            // With no inverter attached, the decoded value is not copied anywhere.
            if (Inverter != null && Value != null)
                Inverter.Identification.AcFirmwareRevision = Value;
        }
    }
}
