namespace DRANOVIK.DS3.Core.Diagnostics
{
    /// <summary>
    /// Indicates the kind of a log entry.
    /// </summary>
    public enum LogEntryType
    {
        /// <summary>
        /// Gives general information.
        /// </summary>
        Info = 0,

        /// <summary>
        /// Only for debug, this should not remain in the release versions.
        /// </summary>
        Debug = 1,

        /// <summary>
        /// Warns a user that his action might not complete successful.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Indicates the start of a diagnostic block. For example starting a command.
        /// </summary>
        Start = 3,

        /// <summary>
        /// Indicates a succeeded diagnostic block.
        /// </summary>
        Success = 4,

        /// <summary>
        /// Indicates a faild diagnostic block.
        /// </summary>
        Fail = 5
    }
}
