/*
 * Adds the model description for a matched variant after the inverter instance has been created.
 * Variants 27 and 28 get EU names and 43 and 44 get NA names. Any other variant keeps its existing
 * description and is still returned.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia20
{
	public class Solivia20Finder : InverterFinder
	{
		public Solivia20Finder(IPort port, IProtocol protocol, ConfigurationValueCollection configurationValues)
			: base(port, protocol, configurationValues) { }

		public override IInverter FindInverter(InverterIdentification identification)
		{
			IInverter result = CreateInverterInstance(identification);

			// The description is written onto the identification passed in, so the caller sees the
			// change on its own object.
			switch (identification.Variant)
			{
				case 27:
					identification.Description = "SOLIVIA 15 EU TL";
					break;
				case 28:
					identification.Description = "SOLIVIA 20 EU TL";
					break;
				// NA
				case 43:
					identification.Description = "SOLIVIA 15 NA TL";
					break;
				case 44:
					identification.Description = "SOLIVIA 20 NA TL";
					break;
			}

			return result;
		}
	}
}
