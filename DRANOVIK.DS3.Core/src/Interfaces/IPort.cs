/*
 * Declares an identifiable, disposable port that has a name, refers back to its IInterface and
 * hands out an IConnection.
 */
using System;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Interfaces
{
    public interface IPort : IIdentifier, IDisposable
    {
        #region Public Properties

        IInterface Interface { get; }

        string Name { get; }

        #endregion

        #region Public Methods

        IConnection GetConnection();

        #endregion
    }
}
