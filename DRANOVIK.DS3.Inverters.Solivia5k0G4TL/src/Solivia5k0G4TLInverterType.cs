/*
 * Describes the inverter type. The constructor sets a generic ID and fills fixed properties:
 * password protection, G4 logs, the variant-to-name map, and one record with two trackers, one
 * phase and the power limits. GetInverterSupport accepts the known variant itself and hands any
 * other variant to the base type. File names follow the same firmware rule as the protocol, so
 * both sides choose the same description file.
 */
using System;
using System.Collections.Generic;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;
using DRANOVIK.DS3.Core;

namespace DRANOVIK.DS3.Inverters.Solivia5k0G4TL
{
	/// <summary>
	/// Inverter type specification for Solivia 5.0 EU G4 TL
	/// </summary>
    public class Solivia5k0G4TLInverterType : BaseInverterType
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="Solivia5k0G4TLInverterType"/> class.
		/// </summary>
		public Solivia5k0G4TLInverterType()
		{
            ID = "SOLIVIA G4 TL"; 
			// ID is set before setup runs; SetupInverter creates a new name map and property
			// struct each time it is called.
			SetupInverter();
		}

		/// <summary>
		/// Setup parameters and constants of the inverter type.
		/// </summary>
		private void SetupInverter()
		{
			HasPasswordProtection = true;
			HasG4Logs = true;

			VariantNameAssignments = new Dictionary<int, string>();

            // Dictionary.Add throws on a duplicate key, so each variant can be registered once;
            // only the supported variant is listed here.
            VariantNameAssignments.Add((int)InverterVarianType.SOLIVIA_5_0UK, "SOLIVIA 5.0 EU G4 TL");

            InverterPropertyStruct = new InverterProperties
			                         {
				                         NumberOfMppt = 2,
				                         NumberOfPhases = 1,
				                         Power = new List<InverterPower>()
			                         };

            // Power limits are stored per variant, and this list has a single entry, for the
            // supported variant.
            InverterPropertyStruct.Power.Add(new InverterPower { Variant = (int)InverterVarianType.SOLIVIA_5_0UK, PMax = 5500, SMax = 6000 });
        }

		/// <summary>
		/// Gets the inverter support for  a specific inverter (species included)
		/// </summary>
		/// <param name="identification">the new inverter identification.</param>
		/// <returns>
		/// A <see cref="InverterSupport"/> Value indicating the inverter support.
		/// </returns>
		/// <remarks>
		/// This information is used by a helper to create a working Protocol/InverterType pair.
		/// </remarks>
        public override SupportIndication GetInverterSupport(InverterIdentification identification)
        {
			// A null identification returns this value without consulting the base type.
			SupportIndication supported = SupportIndication.NotSupported;

            // Actually support list will support only one variant each= vp (varian plug-in), as list
            if( identification != null)
            {
                switch ((InverterVarianType)identification.Variant)
                {
                    case InverterVarianType.SOLIVIA_5_0UK:
                        // A match rewrites ID and clears HasGridSelection on this instance, and
                        // both changes remain for later callers.
                        ID = "SOLIVIA 5.0 EU G4 TL";
                        HasGridSelection = false;
                        supported = SupportIndication.FullySupported;
                        break;

                    default:
                        // Unlike the protocol, unknown variants are passed to the base type's own
                        // support rules instead of being refused outright.
                        supported = base.GetInverterSupport(identification);
					break;
                }
            }

			return supported;
        }

		/// <summary>
		/// Build the inverter file name, based on inverter.
		/// </summary>
		/// <param name="inverter">Inverter object </param>
		/// <param name="suffix">Suffix to be appended for files</param>
		/// <returns>
		/// String reference, with the inverter name.
		/// </returns>
		/// <exception cref="NotSupportedException">Not able to build the inverter file name</exception>
		protected override string BuildInverterFileName(IInverter inverter, string suffix)
		{
			// Get inverter parameters based on type, variant
			int variant = inverter.Identification.Variant;

			System.Version acFirmwareRevision = inverter.Identification.AcFirmwareRevision;

			string fileName;
			// Actually two tests for build make filename, based on firmware revision
			string indexrev = string.Empty;
			// Same 1.2.17 threshold as the protocol: for suffix X, revision 1.2.17 yields
			// 1_2_17_X.xml and revision 1.2.16 yields X.xml.
			System.Version v2 = new System.Version(1, 2, 17);

			switch ((InverterVarianType)variant)
			{
				// "1_2_17_Solivia_5k0_TL.xml";
				case InverterVarianType.SOLIVIA_5_0UK:

                    if (acFirmwareRevision >= v2)
                    {
                        indexrev = "1_2_17_";
                    }
                    fileName = string.Format("{0}{1}.xml", indexrev, suffix);

					break;
                
				default:
					{
						// Only the supported variant gets a name; any other variant throws here.
						throw new NotSupportedException("Not able to build the inverter file name");
					}
			}

			return fileName;
		}
    }
}
