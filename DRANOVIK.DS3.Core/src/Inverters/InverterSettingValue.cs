namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// The value of one setting of an inverter, and whether it was changed and still has to be
    /// stored.
    /// </summary>
    public class InverterSettingValue
    {
        #region Constructors

        public InverterSettingValue(InverterSetting setting, object value)
        {
            this.Setting = setting;
            this.Value = value;
        }

        #endregion

        #region Properties

        public InverterSetting Setting { get; protected set; }

        public object Value { get; set; }

        /// <summary>
        /// True while the value is changed but not yet stored in the inverter.
        /// </summary>
        public bool IsUpdated { get; set; }

        #endregion
    }
}
