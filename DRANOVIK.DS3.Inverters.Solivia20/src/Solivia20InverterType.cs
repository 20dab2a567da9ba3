/*
 * Duplicates the protocol's variant handling for the inverter type. GetInverterSupport reports
 * full support for eight variant codes and, on a match, replaces the type's ID with the model
 * name. A failed match leaves ID at its previous value. BuildInverterFileName chooses between the
 * plain and "G4" file names for the same variant set and throws for any other variant.
 */
using System;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Inverters.Common;

namespace DRANOVIK.DS3.Inverters.Solivia20
{
	public class Solivia20InverterType : BaseInverterType
	{
		public Solivia20InverterType()
		{
			ID = "SOLIVIA 20";
		}

		public override SupportIndication GetInverterSupport(InverterIdentification identification)
		{
			// Stays NotSupported when identification is null or the variant matches none of the
			// cases below.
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
					result = String.Format("{0}.xml", suffix);
					break;
				// Generic G4				
				case 43:
				case 44:
				case 85:
				case 88:
				case 91:
				case 95:
					result = String.Format("G4{0}.xml", suffix);
					break;

				default:
					// A variant outside both groups, such as 29, throws NotSupportedException
					// instead of producing a file name.
					throw new NotSupportedException("Not able to build the inverter file name");
			}

			return result;
		}
	}
}
