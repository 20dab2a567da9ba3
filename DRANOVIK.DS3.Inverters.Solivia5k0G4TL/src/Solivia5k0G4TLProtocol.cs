/*
 * Supplies the protocol for one single-phase inverter variant. It hands out a matching finder and
 * a multi-controller firmware downloader, and reports support only for that variant. It also picks
 * the description file name from the AC firmware revision and publishes one info entry with its
 * download controllers. GetInverterSupport rewrites ID when the variant matches, so ID holds the
 * generic text until a match is seen. GetInfo asks the security manager held in Context on every
 * call, so the controller list follows the profiles granted at that moment.
 */
using System;
using System.IO;

using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia5k0G4TL
{
	/// <summary>
	/// Implement generic protocol for all Solivia 2k5k inverters
	/// </summary>
    public class Solivia5k0G4TLProtocol : GenericProtocol
    {
		/// <summary>
		/// Default constructor
		/// </summary>
         public Solivia5k0G4TLProtocol()
		{ 
            // Generic ID, the same text the inverter type class starts with; GetInverterSupport
            // replaces it with the variant text once the known variant is reported.
            ID = "SOLIVIA G4 TL";
		}

		#region IprotocolImplementation

        /// <summary>
        /// Create a protocol specific inverter finder.
        /// </summary>
        /// <param name="port">The port that needs to be used to find the inverter.</param>
        /// <param name="configuration">Configuration parameters.</param>
        /// <returns>An instance of the inverter finder protocol specific implementation.</returns>
        /// <remarks>
        /// Every protocol plugin MUST implement its own find. The generic find protocol SHALL NOT be used.
        /// </remarks>
        public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
        {
            // Passes this protocol instance along with the port and configuration, so the finder
            // is bound to this protocol rather than to the generic find.
            return new Solivia5k0G4TLFinder(port, this, configuration);
        }

        /// <summary>
        /// Gets the inverter support for  a specific inverter
        /// </summary>
        /// <param name="inverterInterface">the new inverter interface.</param>
        /// <param name="identification">the identification.</param>
        /// <returns>
        /// A <see cref="InverterSupport"/> Value indicating the inverter support.
        /// </returns>
        /// <remarks>
        /// This information is used by a helper to create a working Protocol/InverterType pair.
        /// </remarks>
        public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification)
        {
            // Starts as not supported, so a null identification or any other variant returns this
            // value; there is no default branch handing the decision to the base class.
            SupportIndication supported = SupportIndication.NotSupported;

            if (identification != null)
            {
                switch ((InverterVarianType)identification.Variant)
                {
                    case InverterVarianType.SOLIVIA_5_0UK:
                        // A match changes this instance's ID, and the new value stays for every
                        // later caller of the same protocol object.
                        ID = "SOLIVIA 5.0 EU G4 TL";
                        supported = SupportIndication.FullySupported;
                        break;
                }
            }

            return supported;
        }

        /// <summary>
        /// Creates the firmware updater for the inverter.
        /// </summary>
        /// <param name="inverter">Inverter object.</param>
        /// <param name="port">The port.</param>
        /// <param name="configuration">Configuration parameters.</param>
        /// <returns>
        /// Instance of IFirmwareDownloader for the supported variant.
        /// </returns>
        public override IFirmwareDownloader CreateFirmwareUpdater(IInverter inverter, IPort port, ConfigurationValueCollection configuration)
        {
			// Create a temporary InverterIdentification based on the supported variant
			InverterIdentification identification = new InverterIdentification
                                                    {
                                                        Variant = (int)InverterVarianType.SOLIVIA_5_0UK
                                                    };
            
            // The downloader receives a newly built identification that holds only the variant,
            // not the identification of the inverter passed in, so every other field keeps its
            // default.
            return new MultiControllerFirmwareDownloaderG4(identification, port, this, configuration);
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
            Version acFirmwareRevision = inverter.Identification.AcFirmwareRevision;

            string fileName;
            // Actually two tests for build make filename, based on firmware revision
            string indexrev = string.Empty;
            Version v2 = new Version(1, 2, 17);
            switch ((InverterVarianType)variant)
            {
                // "1_2_17_Solivia_5k0_TL.xml";
                case InverterVarianType.SOLIVIA_5_0UK:
                    {
                        // Compares component by component as numbers: 1.2.17 and 1.10.0 pass,
                        // 1.2.16 does not; a null revision compares as lower and so gets no
                        // prefix.
                        if (acFirmwareRevision >= v2)
                        {
                            indexrev = "1_2_17_";
                        }
                        // For suffix X, revision 1.3.0 gives 1_2_17_X.xml and revision 1.2.9 gives
                        // X.xml.
                        fileName = string.Format("{0}{1}.xml", indexrev, suffix);
                        break;
                    }
                    
                default:
                    {
                        // Only the supported variant yields a name; any other variant reaching
                        // this method throws here.
                        throw new NotSupportedException("Not able to build the inverter file name");
                    }
            }
            
            return fileName;
        }

        /// <summary>
        /// Gets the inverter info based on its protocol implementation.
        /// </summary>
        /// <returns>
        /// The collection with the inverter info of this protocol.
        /// </returns>
        /// <remarks>
        /// Support controllers are only added when the support profile is granted.
        /// </remarks>
        public override InverterInfoCollection GetInfo()
        {
            // One entry is built with the display name, this protocol, a default-constructed
            // downloader stored as DownloaderType, and a sort position relative to other entries.
            InverterInfo info;
            Controller controller;

            // Create structure for protocol. Default, add "run" group
            info = new InverterInfo
                             {
                                 Name = "SOLIVIA 5.0 EU G4 TL",   // the end string always is shown
                                 Protocol = this,
                                 DownloaderType = new MultiControllerFirmwareDownloaderG4(),
                                 SortOrder = 14        // Change sort order here
                             };

            // Support info ------------------------------------------------------
            // "SYS"	0x00 System data
            // "PMCU"	0x01 Power MCU data
            // "DMCU"	0x02 Display MCU data
            // "IMG"	0x09 File transfer between starter kit and inverter
            // "LOG"	0x0A Log Acess
            // "RDC"	0x0B Centralized recording
            // "LOGi"	0x0C INVERTER's Log Acess
            // "CNFG"	0x0D Electrical configuration data
            // "RTC"	0x0F Clock Synch
            // "CMD"	0x10 Command to inverter

            if (Context.Get<ISecurityManager>().IsProfileGranted("support"))
            {
                // Support users get the SYS and PMCU endpoints first, so their list reads SYS,
                // PMCU, IMG; each controller is a master with an empty Name.
                controller = new Controller
                {
                    IsSlave = false,
                    Address = (int)ControllerEndPoint.EP_SYS,
                    Function = "SYS",
                    Name = string.Empty
                };
                info.Controllers.Add(controller);

                controller = new Controller
                {
                    IsSlave = false,
                    Address = (int)ControllerEndPoint.EP_PMCU,
                    Function = "PMCU",
                    Name = string.Empty
                };
                info.Controllers.Add(controller);
            }

            
            // IMG is added for every user, so without the support profile it is the only
            // controller in the list.
            controller = new Controller
            {
                IsSlave = false,
                Address = (int)ControllerEndPoint.EP_IMG,
                Function = "IMG",
                Name = string.Empty
            };
            info.Controllers.Add(controller);

            // The returned collection always holds exactly this one entry.
            var inverters = new InverterInfoCollection {info};

            return inverters;
        }	

  
		#endregion
	}
}
