/*
 * Wraps the generic finder for this inverter family. It runs the base search, then overwrites the
 * Description of the passed identification with the model name for variant 111, 113 or 114.
 * Descriptions for other variants are left as they were.
 */
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia11kG4TR
{
    public class Solivia11kG4TRFinder : InverterFinder
    {
        public Solivia11kG4TRFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
            : base(port, protocol, configuration)
        {
        }

        public override IInverter FindInverter(InverterIdentification identification)
        {
            // The base search runs before Description is changed, so it sees the caller's original
            // description. The identification must not be null, since the switch below reads its
            // Variant.
            IInverter inverter = base.FindInverter(identification);

            // Adjust the description based on the variant
            switch (identification.Variant)
            {
                case 111:
                    identification.Description = "SOLIVIA 10 EU G4 TR EVR";
                    break;

                case 113:
                    identification.Description = "SOLIVIA 11 EU G4 TR";
                    break;

                case 114:
                    identification.Description = "SOLIVIA 11 EU G4 TR EVR";
                    break;
            }

            return inverter;
        }
    }
}
