using System.Collections.Generic;

using DRANOVIK.DS3.Core.Diagnostics;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Desribes the signature of an inverter group instance. Although inverters may be totally
    /// different from each other, this class provides the mechanism to serve them all implementing
    /// the same signature.
    /// <list type="number">Derive the inverter class from 'Inverter', which implements the
    /// base class for an inverter instance.</list>
    /// </summary>
    public interface IInverterGroup : IInverter, ILoggable
    {

        #region Public Properties

        /// <summary>
        /// The inverters in this group.
        /// </summary>
        InverterCollection Childs { get; set; }

        #endregion
        /// <summary>
        /// Returns the value of one setting from each child inverter.
        /// </summary>
        IEnumerable<object> GetSettings(string id);
        IEnumerable<T> GetSettings<T>(string id);
    } // interface IInverter
}
