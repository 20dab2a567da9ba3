using System;

namespace DRANOVIK.DS3.Core.Diagnostics
{
    /// <summary>
    /// Event data of Log.NewEntry: the log and the entry appended to it.
    /// </summary>
    public class LogEntryEventArgs : EventArgs
    {
        public LogEntryEventArgs(Log log, LogEntry entry)
        {
            this.Log = log;
            this.Entry = entry;
        }

        public Log Log { get; protected set; }

        public LogEntry Entry { get; protected set; }
    }
}
