/*
 * Wraps the generic inverter search so that a looked-up unit of variant 102 is labelled with the
 * model description. The actual query is left to the base finder, and the identification is only
 * edited after it returns.
 */
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia2k0G4TR
{
    /// <summary>
    /// Inverter finder for Solivia 2.0 G4 TR inverters.
    /// </summary>
    public class Solivia2k0G4TRFinder : InverterFinder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Solivia2k0G4TRFinder"/> class.
        /// </summary>
        /// <param name="port">The port on which to search on.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="configuration">The configuration.</param>
        public Solivia2k0G4TRFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
        : base(port, protocol, configuration) 
        { 
        }

        /// <summary>
        /// Queries an inverter to verify its existence using the passed on identification.
        /// </summary>
        /// <param name="identification">The identification.</param>
        /// <returns>
        /// The inverter found or null if such inverter does not exist.
        /// </returns>
        public override IInverter FindInverter(InverterIdentification identification)
        {
            // Search for the inverter
            IInverter inverter = base.FindInverter(identification);

            // The description is written onto the caller's identification object even when the
            // base search returned null, and other variants are left untouched.
            if (identification != null)
            {
                // Check if the variant is as expected
                if (identification.Variant == 102)
                {
                    // Set the inverter name
                    identification.Description = "SOLIVIA 2.0 EU G4 TR";
                }
            }

            // Returns the base finder's result unchanged, so null still means no inverter was
            // found.
            return inverter;
        }
    }
}
