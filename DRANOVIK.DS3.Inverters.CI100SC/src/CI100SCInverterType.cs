/*
 * Describes one inverter type under the ID set in its constructor. It reports full support only
 * for identifications whose Variant is 99 or 100, and no support for anything else.
 */
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Inverters.CI100SC
{
    public class CI100SCInverterType : DRANOVIK.DS3.Inverters.Common.BaseInverterType
    {
        public CI100SCInverterType()
        {
            this.ID = "CI 100 SC";
        }

        public override SupportIndication GetInverterSupport(InverterIdentification identification)
        {
            SupportIndication support = SupportIndication.None;
            // A null identification skips the switch and returns None rather than throwing.
            if (identification != null)
            {
                switch (identification.Variant)
                {
                    case 99: support = SupportIndication.Full; break;
                    case 100: support = SupportIndication.Full; break;
                }
            }
            return support;
        }
    }
}
