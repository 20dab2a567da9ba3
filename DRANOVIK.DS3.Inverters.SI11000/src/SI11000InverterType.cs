/*
 * The inverter type of the rack system: the rack, its strings and its modules are groups that
 * hold the inverters of the phases, which are SI 3300 units found on the bus. The type numbers of
 * the groups are outside the byte a device reports, so only identifications built by
 * SI11000RackFinder carry them.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;

namespace DRANOVIK.DS3.Inverters.SI11000
{
    public class SI11000InverterType : BaseInverterType
    {
        /// <summary>
        /// The types (InverterIdentification.Type) of the rack, a rack string and a module.
        /// </summary>
        public const int Rack = 0x100;
        public const int RackString = 0x101;
        public const int Module = 0x102;

        public SI11000InverterType()
        {
            ID = "SI 11000";
        }

        /// <summary>
        /// Overrules every other type for the rack, string and module identifications, since the
        /// phase type also claims their variant; nothing else is supported.
        /// </summary>
        public override SupportIndication GetInverterSupport(InverterIdentification identification)
        {
            if (identification != null && IsGroupType(identification.Type))
            {
                return SupportIndication.SupportOverrule;
            }
            return SupportIndication.NotSupported;
        }

        /// <summary>
        /// Creates the group that the identification's type names.
        /// </summary>
        protected override IInverter CreateInverter(InverterIdentification identification)
        {
            switch (identification.Type)
            {
                case Rack:
                    return new Common.Rack();
                case RackString:
                    return new Common.RackString();
                case Module:
                    return new Common.Module();
            }
            return base.CreateInverter(identification);
        }

        internal static bool IsGroupType(int type)
        {
            return type == Rack || type == RackString || type == Module;
        }
    }
}
