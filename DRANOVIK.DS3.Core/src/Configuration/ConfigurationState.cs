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
        Changed,
        /// <summary>
        /// No configuration exists yet; the next one is created new.
        /// </summary>
        Initial,
        /// <summary>
        /// The program started without any inverter in its configuration.
        /// </summary>
        NoDemoMode,
        // Names the managers and UI use for the same states.
        None = Unloaded, LoadedFromFile = Loaded, Saved = Loaded, Stored = Loaded, Modified = Changed
    }
}
