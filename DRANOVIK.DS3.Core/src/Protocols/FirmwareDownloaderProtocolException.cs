/*
 * Signals a failure in the firmware-sending protocol and can carry the device's acknowledgment
 * reply, so whoever catches it can inspect what the device answered. The constructors follow the
 * usual message and cause overloads, each with a twin that also stores the reply.
 */
using System;

namespace DRANOVIK.DS3.Core.Protocols
{
    public class FirmwareDownloaderProtocolException : ProtocolException
    {
        #region Constructors (8) 

        public FirmwareDownloaderProtocolException() { }

        public FirmwareDownloaderProtocolException(string message) : base(message) { }

        /// <summary>
        /// Passes a null message explicitly so that the cause reaches the two-argument base
        /// constructor.
        /// </summary>
        public FirmwareDownloaderProtocolException(Exception innerException)
            : base(null, innerException) { }

        public FirmwareDownloaderProtocolException(string message, Exception innerException)
            : base(message, innerException) { }

        /// <summary>
        /// Stores only the reply; the implicit parameterless base call leaves the message and cause
        /// at their defaults.
        /// </summary>
        public FirmwareDownloaderProtocolException(FirmwareAcknowledgmentResponse response)
        {
            Response = response;
        }

        public FirmwareDownloaderProtocolException(
            FirmwareAcknowledgmentResponse response,
            string message)
            : base(message)
        {
            Response = response;
        }

        public FirmwareDownloaderProtocolException(
            FirmwareAcknowledgmentResponse response, 
            Exception innerException)
            : base(innerException)
        {
            Response = response;
        }

        public FirmwareDownloaderProtocolException(
            FirmwareAcknowledgmentResponse response,
            string message, 
            Exception innerException)
            : base(message, innerException)
        {
            Response = response;
        }

        #endregion Constructors 

        #region Property Accessors (1) 

        /// <summary>
        /// Stays null when one of the first four constructors is used; the public setter lets a
        /// handler attach or replace the reply afterwards.
        /// </summary>
        public FirmwareAcknowledgmentResponse Response { get; set; }

        #endregion Property Accessors 
    }
}
