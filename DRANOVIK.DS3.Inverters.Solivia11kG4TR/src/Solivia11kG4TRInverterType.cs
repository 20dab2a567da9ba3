/*
 * Describes one family of three-phase, single-MPPT inverters. The constructor sets a default ID,
 * then fills a variant-to-name table and a power list for each variant. GetInverterSupport accepts
 * variants 111, 113 and 114 and switches ID and HasGridSelection to match, so ID reflects the last
 * variant it recognised. BuildInverterFileName picks a configuration file name from the variant
 * and the AC firmware revision.
 */
using System;
using System.Collections.Generic;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;

namespace DRANOVIK.DS3.Inverters.Solivia11kG4TR
{
    /// <summary>
    ///     Inverter type for the SOLIVIA 10 / 11 EU G4 TR (EVR) inverters.
    /// </summary>
    public class Solivia11kG4TRInverterType : BaseInverterType
    {
        #region initialization

        public Solivia11kG4TRInverterType()
        {
            // ID must be assigned before SetupInverter runs, because the variant 113 entry of
            // VariantNameAssignments copies ID's current value; later reassignments of ID by
            // GetInverterSupport leave that entry unchanged.
            ID = "SOLIVIA 11 EU G4 TR";
            SetupInverter();
        }

        #endregion initialization

        private void SetupInverter()
        {
            HasPasswordProtection = true;
            HasG4Logs = true;
            VariantNameAssignments = new Dictionary<int, string>();
            // Dictionary.Add throws ArgumentException on a repeated key, so each variant code may
            // appear only once here.
            VariantNameAssignments.Add(111, "SOLIVIA 10 EU G4 TR EVR");
            VariantNameAssignments.Add(113, ID);
            VariantNameAssignments.Add(114, "SOLIVIA 11 EU G4 TR EVR");

            InverterPropertyStruct =
                new InverterProperties
                {
                    NumberOfMppt = 1,
                    NumberOfPhases = 3,
                    Power = new List<InverterPower>()
                };

            // There is one power entry per variant code, using the same keys as
            // VariantNameAssignments; 113 and 114 share the same PMax and SMax values.
            InverterPropertyStruct.Power.Add(new InverterPower {Variant = 111, PMax = 10500, SMax = 11000});
            InverterPropertyStruct.Power.Add(new InverterPower {Variant = 113, PMax = 11500, SMax = 12000});
            InverterPropertyStruct.Power.Add(new InverterPower {Variant = 114, PMax = 11500, SMax = 12000});
        }

        /// <summary>
        ///     Gets the combability of inverters with the <see cref="IInverterType" />.
        /// </summary>
        /// <param name="identification">The identification information.</param>
        /// <returns>Support indication</returns>
        public override SupportIndication GetInverterSupport(InverterIdentification identification)
        {
            // The result stays None for a null identification or for any variant other than 111,
            // 113 or 114, and in those cases ID and HasGridSelection keep their previous values.
            var result = SupportIndication.None;

            if (identification != null)
            {
                switch (identification.Variant)
                {
                    case 111:
                        ID = "SOLIVIA 10 EU G4 TR EVR";
                        HasGridSelection = false;
                        result = SupportIndication.Full;
                        break;

                    case 113:
                        ID = "SOLIVIA 11 EU G4 TR";
                        HasGridSelection = false;
                        result = SupportIndication.Full;
                        break;

                    case 114:
                        ID = "SOLIVIA 11 EU G4 TR EVR";
                        HasGridSelection = false;
                        result = SupportIndication.Full;
                        break;
                }
            }

            return result;
        }

        protected override string BuildInverterFileName(IInverter inverter, string suffix)
        {
            string fileName;
            var variant = inverter.Identification.Variant;
            var ac = inverter.Identification.AcFirmwareRevision;
            var infix = string.Empty;
            var new1217 = new Version(1, 2, 17);

            switch (variant)
            {
                case 111:
                case 113:
                case 114:
                    // Version compares component by component as numbers, so 1.2.9 counts as older
                    // than 1.2.17. With suffix "X", revision 1.2.16 yields "X.xml" and revision
                    // 1.2.17 yields "1_2_17_X.xml".
                    if (ac >= new1217)
                    {
                        infix = "1_2_17_";
                    }
                    fileName = string.Format("{0}{1}.xml", infix, suffix);
                    break;

                default:
                    // Variants outside the three recognised codes have no file set, so the caller
                    // gets NotSupportedException instead of a name.
                    throw new NotSupportedException("Not able to build the inverter file name");
            }

            return fileName;
        }

    }
}
