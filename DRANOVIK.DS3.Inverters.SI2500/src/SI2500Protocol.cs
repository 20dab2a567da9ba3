/*
 * Ties the SI 2500 model into the generic protocol layer. CreateFinder builds an SI2500Finder on a
 * port and hands it this protocol instance. GetInverterSupport decides which identifications the
 * protocol accepts, and BuildInverterFileName names the data files for them. GetInfo describes the
 * model as one master AC controller at address 0 and gives it the single-AC-controller firmware
 * downloader.
 */
using System;

using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.SI2500
{
    public class SI2500Protocol : GenericProtocol
    {
        public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
        {
            // Passing this links the finder to this protocol instance rather than a new one.
            return new SI2500Finder(port, this, configuration);
        }

        public override Core.Common.SupportIndication GetInverterSupport(Core.Interfaces.IInterface inverterInterface, Core.Inverters.InverterIdentification inverter)
        {
            // The null check comes first so that reading Variant cannot throw on a missing
            // identification.
            if (inverter == null)
            {
                return DRANOVIK.DS3.Core.Common.SupportIndication.NotSupported;
            }
            else if (inverter.Variant == 1)
            {
                return Core.Common.SupportIndication.Supported;
            }
            
            // Unlike SI2500InverterType there is no base fallback, so every variant other than 1
            // is NotSupported.
            return DRANOVIK.DS3.Core.Common.SupportIndication.NotSupported;
        }

        /// <summary>
        /// Builds the name of the inverter file.
        /// </summary>
        /// <param name="inverter">The inverter.</param>
        /// <param name="suffix">The suffix.</param>
        protected override string BuildInverterFileName(IInverter inverter, string suffix)
        {
            int swVersion;
            if (inverter.Identification.Variant == 1)
            {
                swVersion = 0;
                // This is the same scheme as in SI2500InverterType: variant 1 with suffix "Errors"
                // gives "SwVer0_Errors.xml".
                return string.Format("SwVer{0}_{1}.xml", swVersion, suffix);
            }

            throw new NotSupportedException("Not able to build the inverter file name");
        }

        public override InverterInfoCollection GetInfo()
        {
            // Protocol = this points the model info back to this protocol. The downloader type
            // fits the single controller added below.
            var si2500 = new InverterInfo
                            {
                                Name = "SI 2500"
                                , Protocol = this
                                , DownloaderType = new SingleAcControllerFirmwareDownloader()
                            };

            // This is the model's only controller. It is not a slave, sits at address 0 and
            // handles the AC function.
            var acController = new Controller
                                   {
                                       IsSlave = false
                                       , Address = 0
                                       , Function = "AC"
                                       , Name = "???"
                                   };

            si2500.Controllers.Add(acController);

            // The returned collection always holds exactly one model entry, the SI 2500.
            var collection = new InverterInfoCollection {si2500};

            return collection;
        }
    }
}
