/*
 * Describes the two power variants of one single-phase, single-MPPT inverter family, coded 109 and
 * 110, to the base inverter type. The constructor fills a variant-to-name map and per-variant
 * power ratings. The support check renames the instance after the variant it recognises. The file
 * name builder adds a version prefix to settings files once the AC firmware reaches 1.2.17.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;

namespace DRANOVIK.DS3.Inverters.Solivia5k0G4TR
{
    /// <summary>    
    /// Contains the information of the Solivia5k0G4TR.
    /// </summary>
    public class Solivia5k0G4TRInverterType : BaseInverterType
    {
        /// <summary>
        /// Variant codes checked by BuildInverterFileName; the name map, power list and support
        /// switch repeat them as literals, so a new variant must be added in all four places.
        /// </summary>
        private const int SolivVar109 = 109;
        private const int SolivVar110 = 110;

        /// <summary>
        /// Initializes a new instance of the Solivia5k0G4TRInverterType class.
        /// </summary>
        public Solivia5k0G4TRInverterType()
        {
            // Generic family ID that stays until GetInverterSupport recognises a variant and
            // replaces it with that variant's display name.
            ID = "SOLIVIA G4 TR";

            SetupInverter();
        }

        /// <summary>
        /// Setup inverter  
        /// </summary>
        private void SetupInverter()
        {
            HasPasswordProtection = true;
            HasG4Logs = true;

            VariantNameAssignments = new System.Collections.Generic.Dictionary<int, string>();
            VariantNameAssignments.Add(109, "SOLIVIA 4.4 EU G4 TR");
            VariantNameAssignments.Add(110, "SOLIVIA 5.0 EU G4 TR");

            InverterPropertyStruct = new InverterProperties
            {
                NumberOfMppt = 1,
                NumberOfPhases = 1,
                Power = new System.Collections.Generic.List<InverterPower>()
            };

            // Both variants share SMax 6000 and differ only in PMax, which is 5000 for 109 and
            // 5500 for 110.
            InverterPropertyStruct.Power.Add(new InverterPower { Variant = 109, PMax = 5000, SMax = 6000 });
            InverterPropertyStruct.Power.Add(new InverterPower { Variant = 110, PMax = 5500, SMax = 6000 });
        }

        /// <summary>
        /// Returns the degree of support for the inverter.
        /// </summary>
        /// <param name="identification">The identification.</param>
        /// <returns>
        /// Indicates the degree of support.
        /// </returns>
        public override SupportIndication GetInverterSupport(InverterIdentification identification)
        {
            SupportIndication indication = SupportIndication.None;

            if (identification != null)
            {
                // A recognised variant overwrites ID on this instance and clears grid selection.
                // After a check for 110 the instance reports SOLIVIA 5.0 EU G4 TR until another
                // variant is checked.
                switch (identification.Variant)
                {
                    case 109:
                        ID = "SOLIVIA 4.4 EU G4 TR";

                        HasGridSelection = false;

                        indication = SupportIndication.Full;
                        break;

                    case 110:
                        ID = "SOLIVIA 5.0 EU G4 TR";

                        HasGridSelection = false;

                        indication = SupportIndication.Full;
                        break;

                    default:
                        // Variants other than 109 and 110 are left to the base class rather than
                        // rejected here.
                        indication = base.GetInverterSupport(identification);
                        break;
                }
            }

            return indication;
        }

        /// <summary>
        /// Build the inverter file name.
        /// </summary>
        /// <param name="inverter">inverter.</param>
        /// <param name="suffix">The suffix.</param>
        /// <returns>The inverter file name</returns>
        protected override string BuildInverterFileName(IInverter inverter, string suffix)
        {
            int variant = inverter.Identification.Variant;
            System.Version acFwRevision = inverter.Identification.AcFirmwareRevision;

            string fileName;
            string currentVersion = string.Empty;
            // Threshold firmware revision; any AC firmware at or above it, for example 1.2.17 or
            // 1.3.0, gets the same fixed prefix.
            System.Version version = new System.Version(1, 2, 17);

            if (variant == SolivVar109 || variant == SolivVar110)
            {
                //To make sure that the browsers don't cache the xml file when it is upgraded
                if(acFwRevision >= version)
                {
                    currentVersion = "1_2_17_";
                }

                // With suffix Settings, firmware 1.2.17 yields 1_2_17_Settings.xml and firmware
                // 1.2.16 yields Settings.xml.
                fileName = string.Format("{0}{1}.xml", currentVersion, suffix);
            }
            else
            {
                throw new System.NotSupportedException("Not able to build the inverter file name");
            }

            return fileName;
        }
    }
}
