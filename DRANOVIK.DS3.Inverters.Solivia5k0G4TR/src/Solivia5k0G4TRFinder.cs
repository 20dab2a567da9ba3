/*
 * Finds a connected unit of this family through the base finder. It then writes a readable
 * description into the identification it was given, for variants 109 and 110 only.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia5k0G4TR
{
    public class Solivia5k0G4TRFinder : InverterFinder
    {
        /// <summary>
        /// Initializes a new instance of the Solivia5k0G4TRFinder class.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="configuration">The configuration.</param>
        public Solivia5k0G4TRFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
            : base(port, protocol, configuration)
        {
        }

        /// <summary>
        /// Finds the inverter.
        /// </summary>
        /// <param name="identification"></param>
        /// <returns>
        /// An IInverter instance representing the current inverter
        /// </returns>
        public override IInverter FindInverter(InverterIdentification identification)
        {
            // The base search runs first with the identification as passed, so it never sees the
            // description set below.
            IInverter inverter = base.FindInverter(identification);

            if (identification != null)
            {
                // Writes into the caller's identification object; other variants keep whatever
                // description they already had.
                switch (identification.Variant)
                {
                    case 109:
                        identification.Description = "SOLIVIA 4.4 EU G4 TR";
                        break;

                    case 110:
                        identification.Description = "SOLIVIA 5.0 EU G4 TR";
                        break;
                }
            }

            return inverter;
        }
    }
}
