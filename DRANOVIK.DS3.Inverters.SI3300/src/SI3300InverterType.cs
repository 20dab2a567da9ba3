/*
 * Identifies the "SI 3300" inverter type and turns on error logs for it. Variant 3 is marked for
 * registration in the database, and any other variant is left to the base type's decision. The
 * settings file name is picked from the AC firmware minor revision, and only variant 3 has a
 * naming rule.
 */
#region Using Directives

using System;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;
using DRANOVIK.DS3.Protocols.Common;

#endregion

namespace DRANOVIK.DS3.Inverters.SI3300
{
	public class SI3300InverterType : BaseInverterType
    {
        public SI3300InverterType()
		{
			ID = "SI 3300";
            HasErrorLogs = true;
        }

        public override SupportIndication GetInverterSupport(InverterIdentification identification)
        {
            if (identification.Variant == 3) {
                return SupportIndication.RegisterInDatabease;
            }
            return base.GetInverterSupport(identification);
        }
    
        /// <summary>
        /// Minor revisions are grouped into buckets. Minor 0–1 give 0, 2 gives 2, 3–4 give 3, 5–6
        /// give 5, and above 7 gives 8. For example, minor 4 with suffix "X" gives "SwVer3_X.xml".
        /// </summary>
        protected override string BuildInverterFileName(IInverter inverter, string suffix) {
            int swVer;
            if (inverter.Identification.Variant == 3) {
                swVer = inverter.Identification.AcFirmwareRevision.Minor;
                if (swVer < 2) {
                    swVer = 0;
                }
                else if (swVer < 3) {
                    swVer = 2;
                }
                else if (swVer < 5) {
                    swVer = 3;
                }
                else if (swVer < 7) {
                    swVer = 5;
                }
                else if (swVer > 7) {
                    swVer = 8;
                }
            }
            else {
                // Variants other than 3 throw here and do not fall back to a base name.
                throw new NotSupportedException("Not able to build the inverter file name");
            }
            return String.Format("SwVer{0}_{1}.xml", swVer, suffix);
        }
    }
}
