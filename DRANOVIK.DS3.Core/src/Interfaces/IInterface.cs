/*
 * Declares an identifiable, disposable interface object with a name, a primary-interface flag, an
 * access profile string and a way to list its ports. Each IPort refers back to its interface
 * through its Interface property.
 */
using System;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Interfaces
{
    public interface IInterface : IIdentifier, IDisposable
    {
        #region Public Properties

        string Name { get; }

        bool IsPrimaryInterface { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the ports available.
        /// </summary>
        /// <returns>The port collection.</returns>
        PortCollection GetPorts();

        #endregion

        string AccessProfile { get; }
    }
}
