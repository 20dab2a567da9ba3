/*
 * Protocol side of the same inverter family. It hands out a finder that names found units and
 * reports full support for variants 109 and 110. It builds the same versioned settings file names
 * as the inverter type, and describes itself with a firmware downloader and a controller list.
 * Support checks rename this instance's ID to the recognised variant, so ID reflects the last
 * identification checked. The controller list depends on whether the current user holds the
 * support profile.
 */
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia5k0G4TR
{
    /// <summary>
    /// Contains the implementation for the Solivia 4.4 / 5.0 G4 TR protocol
    /// </summary>
    public class Solivia5k0G4TRProtocol : GenericProtocol
    {
        /// <summary>
        /// Variant codes used only by BuildInverterFileName; the support switch repeats them as
        /// literals.
        /// </summary>
        private const int SolivVar109 = 109;
        private const int SolivVar110 = 110;

        /// <summary>
        /// Initializes a new instance of the Solivia5k0G4TRProtocol class.
        /// </summary>
        public Solivia5k0G4TRProtocol()
        {
            // Generic family ID, replaced by a variant name once GetInverterSupport recognises 109
            // or 110.
            ID = "SOLIVIA G4 TR"; 
        }

        /// <summary>
        /// Creates the inverter finder.
        /// </summary>
        /// <param name="port"></param>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// An instance of the inverter finder.
        /// </returns>
        public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
        {
            // Passes this protocol instance, the port and the configuration straight through; the
            // finder only adds variant descriptions on top of its base search.
            return new Solivia5k0G4TRFinder(port, this, configuration);
        }

        /// <summary>
        /// Returns the support status for the inverter.
        /// </summary>
        /// <param name="inverterInterface">The inverter interface.</param>
        /// <param name="identification">The identification.</param>
        /// <returns>
        /// Indicates the degree of support.
        /// </returns>
        public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification)
        {
            // Unlike the inverter type, unknown variants are not handed to a base class: a null
            // identification or any variant other than 109 or 110 yields None.
            SupportIndication indication = SupportIndication.None;

            if (identification != null)
            {
                // Recognised variants overwrite ID on this instance but leave grid selection
                // untouched; only the inverter type sets that flag.
                switch (identification.Variant)
                {
                    case 109:
                        ID = "SOLIVIA 4.4 EU G4 TR";

                        indication = SupportIndication.Full;
                        break;

                    case 110:
                        ID = "SOLIVIA 5.0 EU G4 TR";

                        indication = SupportIndication.Full;
                        break;
                }
            }

            return indication;
        }

        /// <summary>
        /// Creates the firmware updater.
        /// </summary>
        /// <param name="inverter">The inverter.</param>
        /// <param name="port"></param>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// An instance of the firmware updater.
        /// </returns>
        public override IFirmwareDownloader CreateFirmwareUpdater(IInverter inverter, IPort port, ConfigurationValueCollection configuration)
        {
            //if somebody asks for a multi-firmware download then just use the last variant as it shares the same controllers
            InverterIdentification identification = new InverterIdentification { Variant = 110 };
            // The inverter argument is not read, so a 109 unit gets the same downloader built for
            // variant 110, with the port and configuration passed through.
            return new MultiControllerFirmwareDownloaderG4(identification, port, this, configuration);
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
            // Same rule as the inverter type's builder: firmware 1.2.17 or newer with suffix
            // Settings gives 1_2_17_Settings.xml. Older firmware gives Settings.xml, and other
            // variants throw.
            System.Version version = new System.Version(1, 2, 17);

            if (variant == SolivVar109 || variant == SolivVar110)
            {
                //To make sure that the browsers don't cache the xml file when it is upgraded
                if (acFwRevision >= version)
                {
                    currentVersion = "1_2_17_";
                }

                fileName = string.Format("{0}{1}.xml", currentVersion, suffix);
            }
            else
            {
                throw new System.NotSupportedException("Not able to build the inverter file name");
            }

            return fileName;
        }

        /// <summary>
        /// Get information about the inverter protocol
        /// </summary>
        /// <returns>
        /// An instance of the InverterInfo class.
        /// </returns>
        public override InverterInfoCollection GetInfo()
        {
            // A single entry describes both variants; its downloader uses the parameterless
            // constructor, unlike the one CreateFirmwareUpdater returns.
            InverterInfo info = new InverterInfo()
            {
                Name = "SOLIVIA 4.4 / 5.0 EU G4 TR",
                Protocol = this,
                DownloaderType = new MultiControllerFirmwareDownloaderG4(),
                SortOrder = 5
            };

            // SYS, DC, AC and ENS at addresses 0 to 3 are listed only when the security manager
            // grants the support profile.
            if (Context.Get<ISecurityManager>().IsProfileGranted("support"))
            {
                Controller controller = new Controller
                {
                    IsSlave = false,
                    Address = 0,
                    Function = "SYS",
                    Name = ""
                };
                // Controllers are added in address order, so with the support profile the list
                // reads 0, 1, 2, 3 and then 9.
                info.Controllers.Add(controller);

                controller = new Controller
                {
                    IsSlave = false,
                    Address = 1,
                    Function = "DC",
                    Name = ""
                };
                info.Controllers.Add(controller);

                controller = new Controller
                {
                    IsSlave = false,
                    Address = 2,
                    Function = "AC",
                    Name = ""
                };
                info.Controllers.Add(controller);

                controller = new Controller
                {
                    IsSlave = false,
                    Address = 3,
                    Function = "ENS",
                    Name = ""
                };
                info.Controllers.Add(controller);
            }

            // IMG at address 9 is added for every user, so without the support profile it is the
            // only controller listed.
            Controller controllerImgram = new Controller
            {
                IsSlave = false,
                Address = 9,
                Function = "IMG",
                Name = ""
            };
            info.Controllers.Add(controllerImgram);

            // Wrapped in a collection of one, since this protocol describes both variants in a
            // single entry.
            InverterInfoCollection inverterInfoColleciton = new InverterInfoCollection();
            inverterInfoColleciton.Add(info);

            return inverterInfoColleciton;
        }
    }
}
