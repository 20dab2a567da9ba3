/*
 * Holds the fixed description of the model, set once in the constructor: password protection, G4
 * logs, one MPPT input, three phases and power ratings for variant 73. It also repeats the
 * protocol's support check and its firmware-dependent settings file naming, keyed on the same
 * variant and revision threshold.
 */
using System;
using System.Collections.Generic;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;

namespace DRANOVIK.DS3.Inverters.Solivia12kG4TL
{
    public class Solivia12kG4TLInverterType : BaseInverterType
    {
        public Solivia12kG4TLInverterType()
        {
            ID = "SOLIVIA 12 EU G4 TL";
            SetupInverter();
        }

        #region
        private void SetupInverter()
        {
            HasPasswordProtection = true; 
            HasG4Logs = true;
            // The name map and the Power list below both cover only variant 73, the one variant
            // this type accepts.
            VariantNameAssignments = new Dictionary<int, string>
            {
                {73, ID}
           };

            // Ratings are kept per variant; the single entry, for 73, gives PMax 12500 and SMax
            // 13000.
            InverterPropertyStruct = new InverterProperties
            {
                NumberOfMppt = 1,
                NumberOfPhases = 3,
                Power = new List<InverterPower>
                {
                    new InverterPower { Variant = 73, PMax = 12500, SMax = 13000 }
                }
            };
        }
        #endregion

        public override SupportIndication GetInverterSupport(InverterIdentification identification)
        {
            SupportIndication support = SupportIndication.None;
            if (identification != null)
            {
                // A match resets ID and turns grid selection off; null or other variants change
                // neither and return None.
                switch (identification.Variant)
                {
                    case 73:
                        ID = "SOLIVIA 12 EU G4 TL";
                        HasGridSelection = false;

                        support = SupportIndication.Full;
                        break;
                }
            }
            return support;
        }

        protected override string BuildInverterFileName(IInverter inverter, string suffix)
        {
            int variant = inverter.Identification.Variant;
            Version fwVersion = inverter.Identification.AcFirmwareRevision;
            string directoryPath = string.Empty;
            string fileName;

            var MinFwVer = new Version(1, 2, 17);
            
            switch (variant)
            {
                case 73:
                    // Revision 1.2.17 or later adds the "1_2_17_" prefix, so suffix "X" becomes
                    // "1_2_17_X.xml", while 1.2.16 or a null revision gives "X.xml".
                    if (fwVersion >= MinFwVer)
                    {
                       directoryPath = "1_2_17_";
                    }
                    fileName = string.Format("{0}{1}.xml", directoryPath, suffix);
                    break;
                default:
                    throw new NotSupportedException("Not able to build the inverter file name");
            }
            return fileName;
        }
    }
}
