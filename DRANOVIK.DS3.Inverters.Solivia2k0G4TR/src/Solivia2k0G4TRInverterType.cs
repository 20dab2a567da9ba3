/*
 * Describes one inverter type to the base class: its identifier, feature flags, the name for
 * variant 102 and its power data, all set once in the constructor. The support check accepts
 * variant 102 itself and passes every other variant to the base class. The protocol file name is
 * chosen from the variant and the AC firmware revision. Only variant 102 has a file name, so any
 * other variant throws there.
 */
using System;
using System.Collections.Generic;
using DRANOVIK.DS3.Inverters.Common;

namespace DRANOVIK.DS3.Inverters.Solivia2k0G4TR
{
    /// <summary>
    /// Inverter type information for the Solivia 2.0 G4 TR inverter.
    /// </summary>
	public class Solivia2k0G4TRInverterType : BaseInverterType
	{
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Solivia2k0G4TRInverterType()
            : base()
        {
            // Setup other properties
            this.ID = "SOLIVIA 2.0 EU G4 TR";
            // Must run after ID is assigned, because SetupInverter stores this.ID as the name for
            // variant 102; calling it earlier would store whatever ID held before.
            this.SetupInverter();
        }

        /// <summary>
		/// Sets up the inverter features, variant names and power properties.
		/// </summary>
        private void SetupInverter()
        {
            this.HasPasswordProtection = true;
            this.HasG4Logs = true;

            // Setup variant strings (used for some file names) 
            this.VariantNameAssignments = new Dictionary<int, string>();
            // Variant 102 is the only entry, so a lookup for any other variant finds no name here.
            this.VariantNameAssignments.Add(102, this.ID);

            // Inverter power list

            InverterPropertyStruct = new Core.Inverters.InverterProperties
            {
                NumberOfMppt = 1,
                NumberOfPhases = 1,
                Power = new List<Core.Inverters.InverterPower>()
            };

            // The power entry uses the same variant key 102 as the name table, so the two stay
            // matched; one tracker and one phase describe the whole model.
            InverterPropertyStruct.Power.Add(new Core.Inverters.InverterPower { Variant = 102, PMax = 2200, SMax = 2500 });
        }

        #endregion

        /// <summary>
        /// Determines what inverter file name is needed for this inverter based on the ID and firmware revision.
        /// </summary>        
        protected override string BuildInverterFileName(DRANOVIK.DS3.Core.Inverters.IInverter inverter, string suffix)
        {
            var variant = inverter.Identification.Variant;
            var firmwareRevision = inverter.Identification.AcFirmwareRevision;
            string fileName;
            string prefix = string.Empty;
            
            var firmwareMinRevisionUpdated = new Version(1, 2, 17);

            if (variant == 102)
            {
                // Example: revision 1.2.17 or later with suffix "protocol" gives
                // "1_2_17_protocol.xml", while 1.2.16 gives "protocol.xml"; a null revision
                // compares as lower, so it also gets no prefix.
                if (firmwareRevision >= firmwareMinRevisionUpdated)
                {
                    prefix = "1_2_17_";
                }

                fileName = string.Format("{0}{1}.xml", prefix, suffix);
            }
            else
            {
                var msg = "Not able to build the inverter file name";
                // Any variant other than 102 ends here, so file names should only be asked for
                // inverters this type has accepted.
                throw new NotSupportedException(msg);
            }

            return fileName;
        }

        #region Overrides

        /// <summary>
        /// Gets a value indicating if the inverter is supported or not
        /// </summary>
        /// <param name="identification">The identification.</param>
        /// <returns>
        /// An <see cref="SupportIndication"/> value indicating if the inverter is supported or not.
        /// </returns>
        public override Core.Common.SupportIndication GetInverterSupport(Core.Inverters.InverterIdentification identification)
        {
            // Stays NotSupported only for a null identification; for variant 102 this method also
            // resets ID and turns grid selection off, and any other variant is decided by the base
            // class.
            var supported = Core.Common.SupportIndication.NotSupported;
            
            // Check if the inverter is supported
            if (identification != null)
            {
                // Check if the variant is as expected
                if (identification.Variant == 102)
                {
                    // Set the ID to inverter description (makes logging and recovery easier)
                    ID = "SOLIVIA 2.0 EU G4 TR";
                                      
                    // Disable grid selection
                    HasGridSelection = false;

                    // Indicate it is supported
                    supported = Core.Common.SupportIndication.Supported;
                }

                // If not then query the base class
                else
                {
                    supported = base.GetInverterSupport(identification);
                }
            }

            return supported;
        }

        #endregion
    }
}
