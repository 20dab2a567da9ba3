/*
 * Extends the generic protocol with a support check that treats Variant 99 or 100 as full support
 * and anything else as none, the same rule the inverter type applies.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Protocols.Common;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Inverters.CI100SC
{
    public class CI100SCProtocol : GenericProtocol
    {
        /// <summary>
        /// The interface argument is not consulted; only the identification decides the result, and
        /// a null one yields None.
        /// </summary>
        public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification)
        {
            SupportIndication support = SupportIndication.None;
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
