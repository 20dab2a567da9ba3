using System;

namespace DRANOVIK.DS3.Core.Diagnostics
{
	/// <summary>
	/// An immutable log record. Only derived classes can change its properties.
	/// </summary>
	public class LogEntry
    {
        #region Constructors

        public LogEntry(DateTime timeStamp,LogEntryType type,string messageID,string message,string text)
        {
            this.TimeStamp = timeStamp;
            this.Type = type;
            this.MessageID = messageID;
            this.Message = message;
            this.Text = text;
        }

        #endregion

        #region Properties

        public DateTime TimeStamp { get; protected set; }

        public LogEntryType Type { get; protected set; }
        
		public string MessageID { get; protected set; }

        public string Message { get; protected set; }

        public string Text { get; protected set; }

        #endregion
    }
}
