/*
 * Sends an empty request, then copies the reply value decoded by the base into the attached
 * inverter's AC hardware revision.
 */
using DRANOVIK.DS3.Core.Inverters;


namespace DRANOVIK.DS3.Protocols.Common.Commands
{
    public class HardwareVersionSettingCommand : BaseVersionSettingCommand
    {
        public HardwareVersionSettingCommand()
        {
        }

        public HardwareVersionSettingCommand(IInverter inverter, InverterSetting setting)
            : base(inverter, setting)
        { }

        protected override byte[] SerializeCommandDataInternal()
        {
            return new byte[0];
        }

        protected override void DeserializeCommandDataInternal(byte[] bytes)
        {
            // This must run first, since Value is read right after it.
            base.DeserializeCommandDataInternal(bytes);
            // With no inverter attached, the decoded value is not copied anywhere.
            if (Inverter != null)
                Inverter.Identification.AcHardwareRevision = Value;
        }
    }
}
