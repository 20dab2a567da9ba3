using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes the signature of a setting command instance.
    /// </summary>
    public interface ISettingCommand : IProtocolCommand
    {
        #region Public Properties

        /// <summary>
        /// Gets/sets the inverter setting.
        /// </summary>
        InverterSetting Setting { get; set; }

        /// <summary>
        /// Gets/sets the setting implementation. The setting implementation details. like how to
        /// read/write the settings.
        /// </summary>
        ISettingImplementation Implementation { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the value based on the result of the operation. When the converted result is wanted use the method that takes the type info.
        /// </summary>
        /// <returns>The value.</returns>
        object GetValue();
        /// <summary>
        /// Returns the value converted to T.
        /// </summary>
        T GetValue<T>();
        /// <summary>
        /// Sets the value that a write command will send.
        /// </summary>
        void SetValue(object value);

        #endregion
    }
}
