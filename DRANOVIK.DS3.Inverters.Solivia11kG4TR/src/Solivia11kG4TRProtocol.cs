/*
 * Connects this inverter family to the tool's protocol layer. It hands out a finder for
 * auto-discovery, reports support for variants 111, 113 and 114, creates a multi-controller
 * downloader for firmware updates, derives configuration file names from the variant and AC
 * firmware revision, and lists the updatable controllers. GetInverterSupport rewrites ID to match
 * the last recognised variant, so ID depends on which identification was checked most recently.
 * GetInfo asks the security manager on every call, so the controller list follows the current
 * user's profile.
 */
using System;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia11kG4TR
{
    /// <summary>
    ///     Protocol for communicating with <see cref="Solivia11kG4TRInverterType" />.
    /// </summary>
    public class Solivia11kG4TRProtocol : GenericProtocol
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Solivia11kG4TRProtocol"/> class.
        /// </summary>
        public Solivia11kG4TRProtocol()
        {
            ID = "SOLIVIA 11 EU G4 TR";
        }

        /// <summary>
        ///     Creates a new instance of a finder can be used to auto discover a inverter based on the given configuration.
        /// </summary>
        /// <param name="port">The port on which we need to find the inverter.</param>
        /// <param name="configuration">The configuration of the auto discover procedure.</param>
        /// <returns>
        ///     Instance of <see cref="Solivia11kG4TRFinder" />
        /// </returns>
        public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
        {
            // Each call creates a fresh finder, bound to the given port and configuration and to
            // this protocol instance.
            return new Solivia11kG4TRFinder(port, this, configuration);
        }

        /// <summary>
        ///     Gets the supportabilty of the protocol.
        /// </summary>
        /// <param name="inverterInterface"></param>
        /// <param name="identification"></param>
        /// <returns>Support indicator.</returns>
        public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification)
        {
            // None is returned for a null identification or an unrecognised variant, and ID then
            // keeps its previous value.
            SupportIndication supportIndication = SupportIndication.None;

            if (identification != null)
            {
                switch (identification.Variant)
                {
                    case 111:
                        ID = "SOLIVIA 10 EU G4 TR EVR";
                        supportIndication = SupportIndication.Full;
                        break;

                    case 113:
                        ID = "SOLIVIA 11 EU G4 TR";
                        supportIndication = SupportIndication.Full;
                        break;

                    case 114:
                        ID = "SOLIVIA 11 EU G4 TR EVR";
                        supportIndication = SupportIndication.Full;
                        break;
                }
            }

            return supportIndication;
        }

        /// <summary>
        ///     Creates the instance of <see cref="IFirmwareDownloader" />.
        /// </summary>
        /// <param name="inverter">The inverter to download the firmware on.</param>
        /// <param name="port">The port on which the download need to be done.</param>
        /// <param name="configuration">The configuration with which the download can be configured.</param>
        /// <returns>
        ///     Instance of <see cref="IFirmwareDownloader" />.
        /// </returns>
        public override IFirmwareDownloader CreateFirmwareUpdater(IInverter inverter, IPort port, ConfigurationValueCollection configuration)
        {
            // The downloader always receives an identification carrying variant 113, whichever of
            // the three variants is connected, so all of them are updated under that one
            // identification.
            var identification = new InverterIdentification
            {
                Variant = 113
            };
            return new MultiControllerFirmwareDownloaderG4(identification, port, this, configuration);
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
                    // Revisions from 1.2.17 upward select the prefixed file set. Comparison is
                    // numeric per component: with suffix "X", revision 1.2.20 gives
                    // "1_2_17_X.xml", while 1.2.9 gives "X.xml".
                    if (ac >= new1217)
                    {
                        infix = "1_2_17_";
                    }
                    fileName = string.Format("{0}{1}.xml", infix, suffix);
                    break;

                default:
                    // Any other variant has no known file set and raises NotSupportedException
                    // rather than returning a name.
                    throw new NotSupportedException("Not able to build the inverter file name");
            }

            return fileName;
        }

        public override InverterInfoCollection GetInfo()
        {
            InverterInfo inverterInfo;

            // A single InverterInfo covers all three variants under one combined name.
            inverterInfo = new InverterInfo
            {
                Name = "SOLIVIA 10 / 11 EU G4 TR (EVR)",
                Protocol = this,
                DownloaderType = new MultiControllerFirmwareDownloaderG4(),
                SortOrder = 6
            };

            // The controllers at addresses 0 to 4 (SYS, DC, AC1, AC2, AC3) are added only when the
            // current user holds the "support" profile. With that profile GetInfo adds six
            // controllers; without it, only the IMG entry is added.
            if (Context.Get<ISecurityManager>().IsProfileGranted("support"))
            {
                Controller row;

                row = new Controller
                {
                    IsSlave = false,
                    Address = 0,
                    Function = "SYS",
                    Name = string.Empty
                };
                inverterInfo.Controllers.Add(row);


                row = new Controller
                {
                    IsSlave = false,
                    Address = 1,
                    Function = "DC",
                    Name = string.Empty
                };
                inverterInfo.Controllers.Add(row);


                row = new Controller
                {
                    IsSlave = false,
                    Address = 2,
                    Function = "AC1",
                    Name = string.Empty
                };
                inverterInfo.Controllers.Add(row);


                row = new Controller
                {
                    IsSlave = false,
                    Address = 3,
                    Function = "AC2",
                    Name = string.Empty
                };
                inverterInfo.Controllers.Add(row);


                row = new Controller
                {
                    IsSlave = false,
                    Address = 4,
                    Function = "AC3",
                    Name = string.Empty
                };
                inverterInfo.Controllers.Add(row);
            }

            {
                // The IMG controller at address 9 is added for every user, after any support-only
                // entries, so it is always the last controller added.
                Controller row;

                row = new Controller
                {
                    IsSlave = false,
                    Address = 9,
                    Function = "IMG",
                    Name = string.Empty
                };
                inverterInfo.Controllers.Add(row);
            }

            // Create the collection
            var infos = new InverterInfoCollection {inverterInfo};

            // The returned collection always holds exactly this one InverterInfo.
            return infos;
        }
    }
}
