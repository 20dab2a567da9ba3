using System;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Signals a failure in the communication protocol with an inverter, such as a bad or
    /// unexpected reply.
    /// </summary>
    public class ProtocolException : Exception
    {
        #region Constructors (4)

        public ProtocolException() { }

        public ProtocolException(string message) : base(message) { }

        /// <summary>
        /// Wraps the cause with the default message.
        /// </summary>
        public ProtocolException(Exception innerException)
            : base(null, innerException) { }

        public ProtocolException(string message, Exception innerException)
            : base(message, innerException) { }

        #endregion Constructors
    }
}
