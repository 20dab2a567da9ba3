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
        Busy,
        /// <summary>
        /// The inverter answers in its boot loader.
        /// </summary>
        BootLoaderAvailable,
        /// <summary>
        /// The inverter answers in production mode.
        /// </summary>
        ProductionAvailable,
        /// <summary>
        /// The inverter answered its last command (set by the connections). Not Connected, the
        /// state right after connecting: the client connects again only an inverter not Connected.
        /// </summary>
        Running,
        // Names the connections, protocols and UI use for the same states.
        Communicated = Running, StandBy = Running, Online = Running, Operational = Running,
        Available = Running, ConnectedWithSetup = Connected,
        Communicating = Busy, ReadingStatus = Busy,
        Failed = Failure, Error = Failure, Offline = Failure, NotOnline = Failure
    }
}
