using System;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Raised by a finder for each inverter it finds. A listener can stop the search with Cancel,
    /// or make it skip addresses with AddressesToSkip.
    /// </summary>
    public class InverterFinderEventArgs : EventArgs
    {
        public InverterFinderEventArgs(IInverterFinder finder, IInverter inverter)
        {
            this.Finder = finder;
            this.Inverter = inverter;
        }

        public IInverterFinder Finder { get; protected set; }

        public IInverter Inverter { get; protected set; }

        /// <summary>
        /// The number of inverters found so far, and the progress of the search in percent.
        /// </summary>
        public int Count { get; set; }

        public int Percentage { get; set; }

        /// <summary>
        /// Set by a listener: the number of addresses to skip after this one.
        /// </summary>
        public int AddressesToSkip { get; set; }

        /// <summary>
        /// Set by a listener to stop the search.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
