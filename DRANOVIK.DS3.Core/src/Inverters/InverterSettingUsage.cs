namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Defines the usage of an IInverterSetting instance.
    /// </summary>
    public enum InverterSettingUsage
    {
        /// <summary>
        /// The value is both readable from the inverter and writable to the inverter.
        /// </summary>
        ReadWrite = 0,

        /// <summary>
        /// The value is only readable from the inverter, to scan it.
        /// </summary>
        Read,

        /// <summary>
        /// The value is only writable to the inverter.
        /// </summary>
        Write,

        /// <summary>
        /// No access, whether reading or writing.
        /// </summary>
        None,
        /// <summary>
        /// A status value: only readable, same as Read.
        /// </summary>
        Status = Read
    }
}
