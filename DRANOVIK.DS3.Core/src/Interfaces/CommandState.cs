namespace DRANOVIK.DS3.Core.Interfaces
{
    /// <summary>
    /// Describes the state of commands.
    /// </summary>
    public enum CommandState
    {
        /// <summary>
        /// The command is created, but not queued for execution.
        /// </summary>
        Created = 0,

        /// <summary>
        /// The command is queued for execution.
        /// </summary>
        Quequed,

        /// <summary>
        /// The command is pocessing, running. Therefore it connot be changed anymore.
        /// </summary>
        Processing,

        /// <summary>
        /// The commandexecution succeeded.
        /// </summary>
        Succeeded,

        /// <summary>
        /// The command execution failed.
        /// </summary>
        Failed,

        /// <summary>
        /// Indicates that the communication line with the inverter timed out before a response was sent.
        /// </summary>
        TimeOut,
        // Names the connections and commands use for the same states. A read timeout on the
        // serial line is reported as Cancelled.
        NotExecuted = Created, Queued = Quequed, Running = Processing, Executing = Processing,
        Finished = Succeeded, Success = Succeeded, Completed = Succeeded,
        Error = Failed, Failure = Failed, Timeout = TimeOut, Cancelled = TimeOut
    }
}
