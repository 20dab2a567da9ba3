/*
 * Carries an inverter finder and an integer progress value to event handlers; both are set in the
 * constructor, and only subclasses can change them.
 */
using System;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Core.Common
{
    public class FinderProgressEventArgs : EventArgs
    {
        public FinderProgressEventArgs(IInverterFinder finder, int progress)
        {
            this.Finder = finder;
            this.Progress = progress;
        }

        public IInverterFinder Finder { get; protected set; }

        public Int32 Progress { get; protected set; }
    }
}
