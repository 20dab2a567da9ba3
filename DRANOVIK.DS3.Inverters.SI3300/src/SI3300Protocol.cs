/*
 * Describes the "SI 3300" protocol to the tool. It creates the finder for a port and decides which
 * identified inverters are registered. It also names the settings file by firmware revision and
 * lists the model's description. GetInfo returns one entry that points back to this protocol, with
 * a single AC controller firmware downloader and one AC master controller.
 */
#region Using Directives

using System;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Interfaces;


#endregion

namespace DRANOVIK.DS3.Inverters.SI3300  
{
	public class SI3300Protocol : GenericProtocol
	{
        public SI3300Protocol()
		{
			ID = "SI 3300";
        }

        /// <summary>
        /// Each call hands out a new finder bound to the given port, this protocol and the
        /// configuration.
        /// </summary>
        public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration) {
            return new SI3300Finder(port, this, configuration);
        }

        public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification inverter)
        {
            // A missing identification gives None instead of throwing. Only variant 3 is
            // registered, and unlike the inverter type, other variants get None with no base
            // fallback.
            if (inverter == null) {
                return SupportIndication.None;
            }
            if (inverter.Variant == 3) {
                return SupportIndication.RegisterInDatabease;
            }
            return SupportIndication.None;
        }

        /// <summary>
        /// Uses the same buckets as the inverter type: 0–1 give 0, 2 gives 2, 3–4 give 3, 5–6 give
        /// 5, 7 stays 7, and above 7 gives 8. For example, minor 6 with suffix "X" gives
        /// "SwVer5_X.xml".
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
                throw new NotSupportedException("Not able to build the inverter file name");
            }
            return String.Format("SwVer{0}_{1}.xml", swVer, suffix);
        }


		public override InverterInfoCollection GetInfo()
		{
            InverterInfo aSI3300 = new InverterInfo
                                       {
                                           Name = "SI 3300",
                                           Protocol = this,
                                           DownloaderType = new SingleAcControllerFirmwareDownloader()
                                       };

            // The model has one controller, a master at address 0 that serves the AC function.
            aSI3300.Controllers.Add( new Controller { IsSlave = false, Address = 0, Function = "AC", Name = "ATmega 128" });

            // A new collection is built on each call, so each caller gets its own list.
            InverterInfoCollection retVal = new InverterInfoCollection();
			retVal.Add(aSI3300);

		    return retVal;
		}
	}
}
