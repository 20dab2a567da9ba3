/*
 * Carries a firmware acknowledgment response and a retry count to event handlers; both are freely
 * settable.
 */
using System;

namespace DRANOVIK.DS3.Core.Protocols
{
    public class FirmwareDownloaderResponseEventArgs : EventArgs
    {
        public FirmwareAcknowledgmentResponse Response
        {
            get;
            set;
        }

        public Int32 Retry
        {
            get;
            set;
        }
    }
}
