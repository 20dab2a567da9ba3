/*
 * Writes a session log for one loggable object to a text file in the user's application data
 * folder and notifies listeners of every entry. Each Log* method formats the message with
 * indentation for the current nesting level and passes it to AppendEntry. AppendEntry stores the
 * entry, raises NewEntry, writes the line if the verbosity allows it and remembers the entry's
 * time for the next line's delta. LogStart opens a nesting level and LogSuccess or LogError
 * closes it. The file is opened on the first written line and closed by Dispose or the finalizer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DRANOVIK.DS3.Core.Common;
using System.IO;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Core.Diagnostics
{
    // -----------------------------------------------------------------------------
    public class Log : IDisposable
    {
      
        #region Constructors

        public Log(ILoggable loggable)
        {
            this.Loggable = loggable;
            // Verbosity is read once here, so later changes to the user configuration do not reach
            // an existing Log.
            IConfigurationManager cfg = Context.Get<IConfigurationManager>();
            UserConfiguration usrCfg = cfg.LoadUserConfiguration();
            this.Verbosity = usrCfg.LoggingVerbosity;
        }
        #endregion

        #region Members
        public event EventHandler<LogEntryEventArgs> NewEntry;
        protected virtual void OnNewEntry(LogEntryEventArgs e)
        {
            if (this.NewEntry != null)
            {
                this.NewEntry(this, e);
            }
        }

        public ILoggable Loggable
        {
            get;
            protected set;
        }

        public LoggingVerbosity Verbosity
        {
            get;
            protected set;
        }

        protected LogEntryCollection Entries
        {
            get
            {
                if (this.entries == null)
                {
                    this.entries = new LogEntryCollection();
                }
                return this.entries;
            }
        }

        protected StreamWriter LogFile
        {
            get;
            set;
        }

        public LogEntry GetLastEntry()
        {
            if (this.Entries.Count > 0)
            {
                return this.Entries[this.Entries.Count - 1];
            }
            return null;
        }

        public IEnumerable<LogEntry> GetEntries()
        {
            foreach (LogEntry entry in this.Entries)
            {
                yield return entry;
            }
        }

        public IEnumerable<LogEntry> GetEntries(LogEntryType type)
        {
            return this.Entries.FindAll(e => e.Type == type);
        }

        public LogEntry AppendEntry(LogEntry entry)
        {
            // Listeners are called before the file write, and timeStamp is updated only afterwards
            // so that LogToFile can measure the gap since the previous entry.
            this.Entries.Add(entry);
            this.OnNewEntry(new LogEntryEventArgs(this, entry));
            this.LogToFile(entry);
            this.timeStamp = entry.TimeStamp;

            return entry;
        }

        protected virtual void LogToFile(LogEntry entry)
        {
            if (this.Verbosity != LoggingVerbosity.None)
            {
                // The delta uses only its hours, minutes, seconds and milliseconds, so 1.5 s
                // prints as 00:00:01.500 and whole days are not shown.
                TimeSpan tsDelta = entry.TimeStamp - this.timeStamp;
                string deltaString = string.Format("{0:00}:{1:00}:{2:00}.{3:d3}", tsDelta.Hours, tsDelta.Minutes, tsDelta.Seconds, tsDelta.Milliseconds);
                // The type name is upper-cased and right-aligned in seven characters, as "   INFO"
                // or "SUCCESS".
                string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2,7} - {3}", entry.TimeStamp, deltaString, entry.Type.ToString().ToUpper(), entry.Message);
                if (this.Verbosity == LoggingVerbosity.All)
                {
                    // Only at full verbosity is the entry's extra text added, as its own block
                    // after a blank line. Of the methods here only LogException fills it, with the
                    // exception's full ToString.
                    if (!string.IsNullOrEmpty(entry.Text))
                    {
                        line += string.Format( "\r\n\r\n   {0}\r\n", entry.Text);
                    }
                }
                this.LogToFile(line);
            }
        }

        protected virtual void LogToFile(string line)
        {
            if (this.EnsureLogFileExists())
            {
                this.LogFile.WriteLine(line);
                this.LogFile.Flush();
            }
        }

        protected virtual bool EnsureLogFileExists()
        {
            if (this.LogFile == null)
            {
                string appDataPath = System.Windows.Forms.Application.UserAppDataPath;
                // The name is built from the current date, the time to the millisecond and the
                // loggable's type name, as "<yyyy-MM-dd> <HH-mm-ss-fff> - <type name>.log".
                // File.CreateText replaces a file of that name.
                string fileName = string.Format("{0:yyyy-MM-dd} {0:HH-mm-ss-fff} - {1}.log", DateTime.Now, this.Loggable.GetType().Name);
                this.LogFile = File.CreateText(Path.Combine(appDataPath, fileName));
            }
            return this.LogFile != null;
        }

        public LogEntry LogInfo(string message, params object[] formatParameters)
        {
            // The message is used as a format string, so literal braces must be doubled or
            // string.Format throws a FormatException.
            message = string.Format(this.Indent(message), formatParameters);
            return this.AppendEntry(new LogEntry(DateTime.Now, LogEntryType.Info, string.Empty, message, String.Empty));
        }

        public LogEntry LogDebug(string message, params object[] formatParameters)
        {
            message = string.Format(this.Indent(message), formatParameters);
            return this.AppendEntry(new LogEntry(DateTime.Now, LogEntryType.Debug, string.Empty, message, String.Empty));
        }

        public LogEntry LogException(Exception e)
        {
            // Exceptions are logged without indentation and leave the nesting level unchanged.
            LogEntry log = new LogEntry(DateTime.Now, LogEntryType.Fail, "exception", e.Message, e.ToString() );
            this.AppendEntry(log);
            return log;
        }

        private string Indent(string text)
        {
            StringBuilder indention = new StringBuilder();
            // Two spaces per nesting level, so level 2 adds four spaces.
            indention.Append(' ', 2 * this.indentionLevel);
            indention.Append(text);
            return indention.ToString();
        }
        public LogEntry LogStart(string action, params object[] formatParameters)
        {
            // The start line is indented at the current level, and the level rises only
            // afterwards. LogStart("A") at level 0 writes "A", a following LogInfo("b") writes "
            // b", and the matching LogSuccess drops back to level 0 first, so its line lines up
            // with "A".
            action = string.Format(this.Indent(action), formatParameters);
            this.indentionLevel++;
            return this.AppendEntry(new LogEntry(DateTime.Now, LogEntryType.Start, string.Empty, action, string.Empty));
        }

        public LogEntry LogSuccess(string action, params object[] formatParameters)
        {
            // The level never goes below zero, so an unmatched LogSuccess or LogError stays at
            // level 0.
            if (this.indentionLevel > 0)
            {
                this.indentionLevel--;
            }
            action = string.Format("{0}", action  );
            action = string.Format(this.Indent(action), formatParameters);
            return this.AppendEntry(new LogEntry(DateTime.Now, LogEntryType.Success, string.Empty, action, string.Empty));
        }

        public LogEntry LogError(string action, string error, params object[] formatParameters)
        {
            if (this.indentionLevel > 0)
            {
                this.indentionLevel--;
            }
            string message = string.Format(this.Indent(action), formatParameters) + ": " + error;
            return this.AppendEntry(new LogEntry(DateTime.Now, LogEntryType.Fail, string.Empty, message, string.Empty));
        }
        #endregion

        #region Dispose
        ~Log()
        {
            this.DisposeInternal();
        }

        public virtual void Dispose()
        {
            this.DisposeInternal();
            GC.SuppressFinalize(this);
        }

        protected virtual void DisposeInternal()
        {
            try
            {
                // A final info line goes to the open file before it is closed, and if no file was
                // ever opened nothing is written. Any failure is swallowed and LogFile is cleared
                // in every case, so a later log call opens a new file.
                if (this.LogFile != null)
                {
                    this.LogInfo("***** DISPOSE_INTERNAL *****");
                    this.LogFile.Close();
                    this.LogFile = null;
                }
            }
            catch
            {
            }
            finally
            {
                this.LogFile = null;
            }
        }
        #endregion

        #region Data
        /// <summary>
        /// DateTime.Parse of a time alone gives that time on the current date, so the first entry's
        /// delta counts from midnight of the day the Log was created.
        /// </summary>
        private DateTime timeStamp = DateTime.Parse("00:00:00");
        private LogEntryCollection entries;
        private int indentionLevel;
        #endregion
    }
}
