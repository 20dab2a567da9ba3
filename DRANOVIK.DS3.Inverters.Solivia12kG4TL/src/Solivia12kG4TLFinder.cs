/*
 * Finds units through the base finder, then, for variant 73, writes the model name into the
 * caller's identification Description. The inverter returned is whatever the base finder produced,
 * and other variants pass through untouched.
 */
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia12kG4TL
{
    public class Solivia12kG4TLFinder : InverterFinder
    {
        public Solivia12kG4TLFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration) : base(port, protocol, configuration)
        {
        }

        public override IInverter FindInverter(InverterIdentification identification)
        {
            var inverter = base.FindInverter(identification);
            int type = identification.Variant;
            switch (type)
            {
                case 73:
                    identification.Description = "SOLIVIA 12 EU G4 TL";
                    break;
            }

            return inverter;
        }
    }
}
