using System;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;
using System.IO;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Common;

using DRANOVIK.DS3.Core.Updates;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Provides facilities to update an inverter with a firmware. An instance of this class can only download one firmware.
    /// </summary>
    public interface IFirmwareDownloader : ILoggable, IIdentifier
    {
        #region Events

        /// <summary>
        /// Raised once the update has finished.
        /// </summary>
        event EventHandler UpdateCompleted;

        #endregion

        #region Public Properties

        IInverter Inverter { get; }
        IPort Port { get; }
        IProtocol Protocol { get; }

        /// <summary>
        /// The update to apply, and the firmware data stream it is read from.
        /// </summary>
        FirmwareUpdate Update { get; set; }

        Stream FirmwareData { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pauses for the given number of seconds without blocking.
        /// </summary>
        void WaitAsync(int seconds);

        /// <summary>
        /// Starts the update asynchronously, retrying up to the given number of times.
        /// </summary>
        void UpdateFirmwareAsync(int retries);

        void UpdateFirmwareAsync();

        /// <summary>
        /// The chip controller that receives the firmware.
        /// </summary>
        Controller Controller { get; set; }

        /// <summary>
        /// The progress of the download as a percentage.
        /// </summary>
        int GetProgressPercentage();

        /// <summary>
        /// Gets the result of the AC download.
        /// </summary>
        /// <returns>The result of the AC download.</returns>
        AcFirmwareUpdateResponce GetResult();

        /// <summary>
        /// Gets/Sets the state of the command.
        /// </summary>
        CommandState CommandState { get; set; }

        /// <summary>
        /// Gets the last response of the update proces.
        /// </summary>
        FirmwareAcknowledgmentResponse Response { get; }

        /// <summary>
        /// Gets the Response Message corresponding to the Response.
        /// </summary>
        string ResponseMessage { get; }

        /// <summary>
        /// Gets/Sets the address of the inverter from which it is downloading.
        /// </summary>
        int Address { get; set; }

        /// <summary>
        /// Closes the instance for updating.
        /// </summary>
        void Close();

        /// <summary>
        /// Flags that follow the download life cycle; IsPausing and IsInterupting can be set to
        /// pause or cancel it.
        /// </summary>
        bool HasStarted { get; set; }
        bool IsWaiting { get; }
        bool IsUpdating { get; }
        bool IsPausing { get; set; }
        bool IsInterupting { get; set; }

        /// <summary>
        /// Puts the downloader back in its initial state.
        /// </summary>
        void Reset();

        /// <summary>
        /// Raised whenever Response changes.
        /// </summary>
        event EventHandler<FirmwareDownloaderResponseEventArgs> ResponseChanged;

        #endregion
    }
}
