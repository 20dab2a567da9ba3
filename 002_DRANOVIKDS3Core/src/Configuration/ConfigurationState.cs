namespace DRANOVIK.DS3.Core.Configuration
{
    /// <summary>
    /// Indicates the state of the user configuration.
    /// </summary>
    public enum ConfigurationState
    {
        /// <summary>
        /// No configuratin loaded, therefore no inverter exists.Inverter are always the result of the configuration.
        /// </summary>
        Unloaded = 0,

        /// <summary>
        /// A configuration is loaded and therfore inverter exist.
        /// </summary>
        Loaded,

        /// <summary>
        /// The configuration changed with respect to the last loaded configuration.
        /// </summary>
        Changed
    }
}
