using System;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes the signature of an Inverter finder instance.
    /// </summary>
    public interface IInverterFinder : ILoggable
    {
        #region Events

        /// <summary>
        /// Occurs when an ID has been found.
        /// </summary>
        event EventHandler<InverterFinderEventArgs> InverterFound;

        /// <summary>
        /// Raised as the search makes progress.
        /// </summary>
        event EventHandler<FinderProgressEventArgs> ProgressChanged;

        /// <summary>
        /// Raised when the search ends.
        /// </summary>
        event EventHandler SearchCompleted;

        #endregion

        #region Public Properties

        /// <summary>
        /// The port that is searched.
        /// </summary>
        IPort Port { get; }

        /// <summary>
        /// The communication settings the finder uses.
        /// </summary>
        ConfigurationValueCollection Configuration { get; set; }

        /// <summary>
        /// StartAddress and LastAddress mark the range of addresses that is polled.
        /// </summary>
        int StartAddress { get; set; }

        int LastAddress { get; set; }

        /// <summary>
        /// Gets the last found address, or -1 when no address is found.
        /// </summary>
        int LastFoundAddress { get; }

        /// <summary>
        /// Gets the protocol of the finder
        /// </summary>
        IProtocol Protocol {get; }

        /// <summary>
        /// Gets the inverters found after finding.
        /// </summary>
        InverterCollection FoundInverters { get; }

        /// <summary>
        /// Gets a value indicating if the scan is on-going.
        /// </summary>
        bool IsSearching { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stops the search when searching asyncronously. This method will block until it succeeds to abort the scanning.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Searches for inverters on the specified port and executes an echo for each address.
        /// </summary>
        void Find();

        /// <summary>
        /// Scans for inverters by polling a specific address.
        /// </summary>
        /// <returns>True when a inverter responded, otherwise false.</returns>
        bool Find(int address);

        ///<summary>
        ///Scans for inverters by polling a range of addresses.
        ///</summary>
        void FindAsync();

        ///<summary>
        ///Calculates the percentage of the search process.
        ///</summary>
        ///<returns>The actual percentage.</returns>
        int GetProgressPercentage();

        /// <summary>
        /// Finds an inverters matching to the identification.
        /// </summary>
        /// <param name="identification">The inverter identification to look for.</param>
        /// <returns>An instance when found otherwise null.</returns>
        IInverter FindInverter(InverterIdentification identification);

        #endregion
    }
}
