using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// A set of setting values to apply to several inverters of one type. Its collections and log
    /// are created on first use.
    /// </summary>
    public class BatchOperation : ILoggable
    {

        #region Fields

        private InverterRegistrationCollection inverters;
        private InverterSettingValueCollection values;
        private Log log;

        #endregion

        #region Properties

        public IInverterType InverterType { get; set; }

        public InverterRegistrationCollection Inverters
        {
            get 
            {
                if (this.inverters == null)
                {
                    this.inverters = new InverterRegistrationCollection();
                }
                return inverters; 
            }
        }

        public InverterSettingValueCollection Values
        {
            get 
            {
                if (this.values == null)
                {
                    this.values = new InverterSettingValueCollection();
                }
                return values; 
            }
        }

        public Log Log
        {
            get
            {
                if (this.log == null)
                {
                    this.log = new Log(this);
                }
                return this.log;
            }
        }
        #endregion
    }
}
