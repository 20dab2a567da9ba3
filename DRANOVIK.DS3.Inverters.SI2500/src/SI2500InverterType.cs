/*
 * Identifies the SI 2500 inverter model, says which identifications it accepts and names its
 * per-software-version data files. The constructor sets the identity string and marks the model as
 * keeping error logs. GetInverterSupport accepts variant 1 itself and passes every other variant
 * to the base class. BuildInverterFileName uses the same variant check, so it only produces a name
 * for variant 1.
 */
using System;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Inverters.Common;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Inverters.SI2500;

namespace DRANOVIK.DS3.Inverters.SI2500
{
    public class SI2500InverterType : BaseInverterType
    {

        public SI2500InverterType()
        {
            // This matches the Name that SI2500Protocol.GetInfo gives the model.
            this.ID = "SI 2500";
            this.HasErrorLogs = true;
        }

        #region IInverterType Members

        /// <summary>
        /// Gets the support indication for the inverter.
        /// </summary>
        /// <param name="identification">The identification.</param>
        public override SupportIndication GetInverterSupport(InverterIdentification identification)
        {

            // Variant 1 is the only variant this type accepts outright.
            if (identification.Variant == 1)
            {
                return SupportIndication.Supported;
            }

            return base.GetInverterSupport(identification);
        }

        #endregion

        #region Base overrides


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
                // Variant 1 always maps to software version 0, so a suffix of "Params" gives
                // "SwVer0_Params.xml".
                swVersion = 0;
                return String.Format("SwVer{0}_{1}.xml", swVersion, suffix);
            }

            // Any other variant throws NotSupportedException, even one the base class reports as
            // supported.
            throw new NotSupportedException("Not able to build the inverter file name");
        }

        #endregion

    }
}
