/*
 * Decides from the identification's variant code whether a model is supported and chooses which
 * configuration file name to load for it. A matched variant also overwrites the protocol's ID with
 * that model's name. The ID is not reset on a miss, so after a failed check it still holds the
 * constructor value or the last matched name. Every variant reported as supported has a matching
 * case in the file name switch, so a new variant must be added to both switches.
 */
using System;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia20
{
	internal class Solivia20Protocol : GenericProtocol
	{
		public Solivia20Protocol()
		{
			ID = "SOLIVIA 20";
		}

		public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification)
		{
			// A null identification or an unlisted variant, such as 29, falls through every case
			// and returns NotSupported.
			SupportIndication result = SupportIndication.NotSupported;

			if (identification != null)
			{
				// Try to identify the inverter by the scheme variant
				switch (identification.Variant)
				{
					case 27:
						ID = "SOLIVIA 15 EU TL";
						result = SupportIndication.FullSupport;
						break;
					case 28:
						ID = "SOLIVIA 20 EU TL";
						result = SupportIndication.FullSupport;
						break;
					case 88:
						ID = "SOLIVIA 5.0 EU T4 TL";
						result = SupportIndication.FullSupport;
						break;
					case 91:
						ID = "SOLIVIA 10 EU T4 TL";
						result = SupportIndication.FullSupport;
						break;
					case 43:
						ID = "SOLIVIA 15 EU G4 TL";
                        result = SupportIndication.FullSupport;
                        break;
					case 44:
						ID = "SOLIVIA 20 EU G4 TL";
						result = SupportIndication.FullSupport;
						break;
					case 85:
						ID = "SOLIVIA 3.0 EU T4 TL";
						result = SupportIndication.FullSupport;
						break;

					case 95:
						ID = "SOLIVIA 30 EU T4 TL";
						result = SupportIndication.FullSupport;
						break;
				}
			}

			return result;
		}

		protected override string BuildInverterFileName(IInverter inverter, string suffix)
		{
			string result;

			// It is necessary to differentiate between G3 and G4 inverters when loading configuration files
			switch (inverter.Identification.Variant)
			{
				case 27:
				case 28:
					// The two older variants use the bare suffix: with suffix "Settings", variant
					// 27 gives "Settings.xml".
					result = String.Format("{0}.xml", suffix);
					break;
				// Generic G4				
				case 43:
				case 44:
				case 85:
				case 88:
				case 91:
				case 95:
					// With the same suffix "Settings", variant 91 gives "G4Settings.xml".
					result = String.Format("G4{0}.xml", suffix);
					break;
				
				default:
					// An unlisted variant throws here instead of returning an empty or default
					// file name.
					throw new NotSupportedException("Not able to build the inverter file name");
			}

			return result;
		}

		public override InverterInfoCollection GetInfo()
		{
			// Each call returns a new, empty collection.
			return new InverterInfoCollection();
		}
	}
}
