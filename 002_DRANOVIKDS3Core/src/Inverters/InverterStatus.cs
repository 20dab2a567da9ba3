namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Indicates the connection status of an inverter.
    /// </summary>
    public enum InverterStatus
    {
        /// <summary>
        /// The inverter is disconnected from the system.
        /// </summary>
        Disconnected = 0,

        /// <summary>
        /// The inverter connetion is not established.
        /// </summary>
        Disconnecting,

        /// <summary>
        /// The inverter connetion is being establishment.
        /// </summary>
        Connecting,

        /// <summary>
        /// The inverter is connected to the system.
        /// </summary>
        Connected,

        /// <summary>
        /// Some failure occurred in the system.
        /// </summary>
        Failure,

        /// <summary>
        /// The inverter is servicing a command or conducting an updating procedure.
        /// </summary>
        Busy
    }
}
