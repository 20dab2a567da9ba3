/*
 * Describes one three-phase grid inverter model to the host tool. It supplies a finder, judges
 * support from the reported variant, builds the firmware updater, picks the settings file from the
 * AC firmware revision and lists the update controllers. Every path keys on variant 73: any other
 * variant gets no support and makes the file-name builder throw.
 */
using System;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia12kG4TL
{
    public class Solivia12kG4TLProtocol : GenericProtocol
    {
        public Solivia12kG4TLProtocol()
        {
            ID = "SOLIVIA 12 EU G4 TL";
        }

        public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
        {
            return new Solivia12kG4TLFinder(port, this, configuration);
        }

        /// <summary>
        /// A null identification and any variant other than 73 both return None. A match also
        /// rewrites ID.
        /// </summary>
        public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification)
        {
            SupportIndication support = SupportIndication.None;
            if (identification != null)
            {
                switch (identification.Variant)
                {
                    case 73:
                        ID = "SOLIVIA 12 EU G4 TL";

                        support = SupportIndication.Full;
                        break;
                }
            }
            return support;
        }

        public override IFirmwareDownloader CreateFirmwareUpdater(IInverter inverter, IPort port, ConfigurationValueCollection configuration)
        {
            // The passed inverter is not read; the downloader always gets a fresh identification
            // carrying only variant 73.
            InverterIdentification id = new InverterIdentification() { Variant = 73 };

            return new MultiControllerFirmwareDownloaderG4(id, port, this, configuration);
        }

        protected override string BuildInverterFileName(IInverter inverter, string suffix)
        {
            int variant = inverter.Identification.Variant;
            Version fwVersion = inverter.Identification.AcFirmwareRevision;
            string fileName;
            string directoryPath = string.Empty;
            // With suffix "X", firmware 1.2.17 or newer gives "1_2_17_X.xml" and 1.2.16 gives
            // "X.xml". Version >= compares false for a null revision, so a missing AC revision
            // also gets the unprefixed name.
            var MinFwVer = new Version(1, 2, 17);

            switch (variant)
            {
                case 73:
                    if (fwVersion >= MinFwVer)
                    {
                        directoryPath = "1_2_17_";
                    }
                    fileName = string.Format("{0}{1}.xml", directoryPath, suffix);
                    break;
                // Any variant other than 73 ends here, so file names can only be built for
                // accepted units.
                default:
                    throw new NotSupportedException("Not able to build the inverter file name");
            }
            return fileName;
        }

        public override InverterInfoCollection GetInfo()
        {
            var info = new InverterInfo
            {
                Name = "SOLIVIA 12 EU G4 TL",
                Protocol = this,
                DownloaderType = new MultiControllerFirmwareDownloaderG4(),
                SortOrder = 7
            };

            // SYS at address 0 is listed only for users holding the support profile, so the list
            // holds IMG alone or SYS followed by IMG.
            if (Context.Get<ISecurityManager>().IsProfileGranted("support"))
            {
                var sysController = new Controller
                {
                    IsSlave = false,
                    Address = 0,
                    Function = "SYS",
                    Name = string.Empty,
                };
                info.Controllers.Add(sysController);
            }

            var imgController = new Controller
            {
                IsSlave = false,
                Address = 9,
                Function = "IMG",
                Name = string.Empty,
            };

            info.Controllers.Add(imgController);

            var infos = new InverterInfoCollection();
            infos.Add(info);
            return infos;
        }
    }
}
