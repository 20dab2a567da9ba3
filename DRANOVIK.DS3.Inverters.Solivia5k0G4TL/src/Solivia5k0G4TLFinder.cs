/*
 * Wraps the common inverter search so that, for the one supported variant, the caller's
 * identification receives the model's display description after the base search has run. The base
 * result is returned as it came back, whether or not an inverter was found.
 */
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia5k0G4TL
{
	/// <summary>
	/// Finder to specialize find for several inverter variants
	/// </summary>
	public class Solivia5k0G4TLFinder : InverterFinder
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Solivia5k0G4TLFinder"/> class.
		/// </summary>
		/// <param name="port">The port.</param>
		/// <param name="protocol">The protocol.</param>
		/// <param name="configuration">The configuration.</param>
        public Solivia5k0G4TLFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
			: base(port, protocol, configuration)
		{
		}

		/// <summary>
		/// Find an inverter.
		/// </summary>
		/// <param name="identification">Id structure</param>
		/// <returns>
		/// Instance of <see cref="Inverter" /> if it was found, otherwise null.
		/// </returns>
		/// <remarks>
		/// Detailed info of inverter is obtained
		/// </remarks>
        public override IInverter FindInverter(InverterIdentification identification)
        {
            var inv = base.FindInverter(identification);

            // The description is written to the identification object passed in, even when the
            // base call returned null; a null identification or another variant leaves everything
            // as it was.
            if (identification != null)
            {
                switch ((InverterVarianType)identification.Variant)
                {
                    case InverterVarianType.SOLIVIA_5_0UK:
                        identification.Description = "SOLIVIA 5.0 EU G4 TL";
                        break;
                    
                }
            }

            return inv;
        }
	}
}
