using System.ComponentModel;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Indicates the singal type require for the tree view items.
    /// </summary>
    public enum SignalType
    {
        /// <summary>
        /// No signal indicated.
        /// </summary>
        [Description("Undefined")]
        Undefined = 0,

        /// <summary>
        /// The signal is off.
        /// </summary>
        [Description("Off")]
        Off,

        /// <summary>
        /// The signal is in normal operation.
        /// </summary>
        [Description("Operation")]
        Operation,

        /// <summary>
        /// The signal is in the warning signaling state.
        /// </summary>
        [Description("Warning")]
        Warning,

        /// <summary>
        /// The signal is in the error signaling state.
        /// </summary>
        [Description("Error")]
        Error
    }
}
