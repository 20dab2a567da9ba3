using System;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.MeasurementRecorders
{
    /// <summary>
    /// Describes the signature of a measurement recorder instance.
    /// </summary>
    public interface IMeasurementRecorder : IDisposable
    {
        #region Public Properties

        /// <summary>
        /// Gets the inverters that are currently recorded.
        /// </summary>
        InverterCollection Inverters { get; }

        /// <summary>
        /// Gets/Sets the recording interval. The interval determines the time between two consecutive measurements.
        /// </summary>
        int Interval { get; set; }

        /// <summary>
        /// Indicates whether it is currently recording measurements or not.
        /// </summary>
        bool IsRecording { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts recording measurements.
        /// </summary>
        void StartRecording();

        /// <summary>
        /// Stops recording measurements.
        /// </summary>
        void StopRecording();

        #endregion
    }
}
