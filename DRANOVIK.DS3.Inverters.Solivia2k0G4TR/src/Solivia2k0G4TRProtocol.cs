/*
 * Implements the protocol for this model. It accepts identifications of variant 102 and hands out
 * a finder and a multi-controller firmware downloader, each built with this protocol instance. It
 * picks the protocol file by AC firmware revision and lists the controllers offered to the user.
 * GetInverterSupport changes ID as a side effect whenever it accepts a unit, so the ID read later
 * depends on whether such a check has run.
 */
using System;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Solivia2k0G4TR
{
    /// <summary>
    /// Solivia 2.0 G4 TR protocol implementation
    /// </summary>
    public class Solivia2k0G4TRProtocol : GenericProtocol
    {
        public Solivia2k0G4TRProtocol()
            : base()
        {
            // Initial protocol identifier; GetInverterSupport replaces it with the model
            // description once a variant 102 unit is accepted.
            ID = "SOLIVIA G4 TR";
        }

        /// <summary>
        /// Creates a feature to search/find inverters.
        /// </summary>
        /// <returns>
        /// A <see cref="IInverterFinder"/> that can search/find inverters using this protocol.
        /// </returns>
        public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
        {
            // A new finder is made on every call, bound to this protocol instance and to the
            // caller's port and configuration.
            return new Solivia2k0G4TRFinder(port, this, configuration);
        }

        /// <summary>
        /// Gets a value indicating if the inverter is supported or not. Used when searching for inverters.
        /// </summary>
        /// <param name="inverterInterface">The inverter interface.</param>
        /// <param name="identification">[Optional] The inverter identification (in case you are checking or support based on identification).</param>
        /// <returns>
        /// An <see cref="SupportIndication"/> value indicating if the inverter is supported or not.
        /// </returns>
        public override SupportIndication GetInverterSupport(IInterface inverterInterface, Core.Inverters.InverterIdentification identification)
        {
            // Unlike the inverter type, this check has no base-class fallback: a null
            // identification or any variant other than 102 stays NotSupported.
            var supported = SupportIndication.NotSupported;
            
            // Check if the inverter is supported
            if (identification != null)
            {
                // Check if the variant is as expected
                if (identification.Variant == 102)
                {
                   // Set the ID to inverter description (makes logging and recovery easier)
                    ID = "SOLIVIA 2.0 EU G4 TR";

                    // Indicate it is supported
                    supported = SupportIndication.Supported;
                }
            }

            return supported;
        }

        /// <summary>
        /// Creates firmware updater to install firmware.
        /// </summary>
        /// <param name="inverter">The inverter to update.</param>
        /// <param name="port">The port for communication.</param>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// A <see cref="IFirmwareDownloader"/> file downloader.
        /// </returns>
        public override IFirmwareDownloader CreateFirmwareUpdater(IInverter inverter, IPort port, ConfigurationValueCollection configuration)
        {
            // The downloader is given a new identification holding only variant 102 rather than
            // the passed inverter's own identification, so its other fields are left at their
            // defaults.
            var specificInverterIdentification = new Core.Inverters.InverterIdentification(){ Variant = 102 };
            return new MultiControllerFirmwareDownloaderG4(specificInverterIdentification, port, this, configuration);
        }

        #region Overrides

        /// <summary>
        /// Determines what inverter file name is needed for this inverter based on the ID and firmware revision.
        /// </summary>        
        protected override string BuildInverterFileName(DRANOVIK.DS3.Core.Inverters.IInverter inverter, string suffix)
        {
            var variant = inverter.Identification.Variant;
            var firmwareRevision = inverter.Identification.AcFirmwareRevision;
            string fileName;
            string prefix = string.Empty;
            
            // Same rule as the inverter type: revision 1.2.17 and later get the "1_2_17_" prefix,
            // so suffix "protocol" becomes "1_2_17_protocol.xml", while older or null revisions
            // give "protocol.xml"; any other variant throws.
            var firmwareMinRevisionUpdated = new Version(1, 2, 17);

            if (variant == 102)
            {
                if (firmwareRevision >= firmwareMinRevisionUpdated)
                {
                    prefix = "1_2_17_";
                }

                fileName = string.Format("{0}{1}.xml", prefix, suffix);
            }
            else
            {
                var msg = "Not able to build the inverter file name";
                throw new NotSupportedException(msg);
            }

            return fileName;
        }

        #endregion

        /// <summary>
        /// Gets the list of supported inverters provided by this protocol and also each inverter's
        /// associated controllers.
        /// </summary>
        /// <returns>The collection of inverter information.</returns>
        public override InverterInfoCollection GetInfo()
        {
            // Get the inverter information
            var inverterInfo = new InverterInfo 
            { 
                Name = "SOLIVIA 2.0 EU G4 TR",
                Protocol = this,
                DownloaderType = new MultiControllerFirmwareDownloaderG4(),
                SortOrder = 3, 
            };

            // Get the controller information (note grouping)
            var security = Core.Context.Get<ISecurityManager>();

            // Service controllers
            if (security.IsProfileGranted("support"))
            {
                // The four service controllers at addresses 0 to 3 are added only when the current
                // security profile grants "support", and always ahead of the tool controller.
                Controller controller;

                controller = new Controller { IsSlave = false, Address = 0, Function = "SYS", Name = "" };
                inverterInfo.Controllers.Add(controller);

                controller = new Controller { IsSlave = false, Address = 1, Function = "DC", Name = "" };
                inverterInfo.Controllers.Add(controller);

                controller = new Controller { IsSlave = false, Address = 2, Function = "AC", Name = "" };
                inverterInfo.Controllers.Add(controller);

                controller = new Controller { IsSlave = false, Address = 3, Function = "ENS", Name = "" };
                inverterInfo.Controllers.Add(controller);
            }

            // Tool controller
            var toolController = new Controller { IsSlave = false, Address = 9, Function = "IMG", Name = "" };

            // The tool controller at address 9 is added for every user, so the list always has at
            // least one entry: one for ordinary users and five for support users.
            inverterInfo.Controllers.Add(toolController);

            // Return the list of supported inverters
            return new InverterInfoCollection { inverterInfo };
        }
    }
}
