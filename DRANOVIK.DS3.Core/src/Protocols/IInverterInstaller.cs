using System;
using DRANOVIK.DS3.Core.Diagnostics;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Defines the signature of an inverter installer instance. It provides the
    /// indicating when the pin is incorrect thhrough the WrongPin event.
    /// </summary>
    public interface IInverterInstaller : ILoggable
    {
        #region Events
        /// <summary>
        /// This event is used for indicating an incorrect pin number.
        /// </summary>
        event EventHandler WrongPin;
        #endregion

        #region Public Methods
        /// <summary>
        /// Close the installer and resets the mode to normal.
        /// </summary>
        void Close();

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the key (for downgrade protection).
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Sets the pin. (this is the key to be unlocked).
        /// </summary>
        string Pin { set;  }

        /// <summary>
        /// Gets/Sets the mode (for now: Production or Installation mode).
        /// </summary>
        InstallationMode Mode { get; set; }

        /// <summary>
        /// Sets the DefaultCountry Id.
        /// </summary>
        byte CountryId { get; set; }

        /// <summary>
        /// Gets current Installation Mode.
        /// </summary>
        InstallationMode GetMode();

        #endregion

        
    }
}
