/*
 * Plain list of log entries with no added behavior.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.Diagnostics
{
    public class LogEntryCollection : List<LogEntry>
    {
        public LogEntryCollection()
        {
        }
    }
}
