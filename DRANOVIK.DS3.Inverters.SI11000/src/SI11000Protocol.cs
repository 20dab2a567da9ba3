/*
 * The protocol of the rack system. It supports the rack, string and module identifications and
 * hands out the SI11000RackFinder, which searches the rack's addresses and builds the tree of
 * groups; the phases themselves are spoken to by the SI 3300 protocol.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.SI11000
{
    public class SI11000Protocol : GenericProtocol
    {
        public SI11000Protocol()
        {
            ID = "SI 11000";
        }

        public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification)
        {
            if (identification != null && SI11000InverterType.IsGroupType(identification.Type))
            {
                return SupportIndication.SupportOverrule;
            }
            return SupportIndication.NotSupported;
        }

        public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
        {
            return new SI11000RackFinder(port, this, configuration);
        }
    }
}
