namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes the possible installmode values.
    /// </summary>
    public enum InstallationMode
    
    {
        /// <summary>
        /// Inverter is in production.
        /// </summary>
        Production = 0,
        /// <summary>
        /// Inverter is in installation.
        /// </summary>
        Installation = 1,
        /// <summary>
        /// A normal mode.
        /// </summary>
        Normal = 2,
        /// <summary>
        /// An unknown mode.
        /// </summary>
        Unknown = 3,
        /// <summary>
        /// Same as Normal.
        /// </summary>
        standard = Normal
    };
}
