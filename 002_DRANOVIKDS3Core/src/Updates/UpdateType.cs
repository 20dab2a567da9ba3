namespace DRANOVIK.DS3.Core.Updates
{
    /// <summary>
    /// Core is 0, so it is the default value of this enum.
    /// </summary>
    public enum UpdateType
    {
        Core = 0,
        Client,
        Module,
        Firmware,
        Package,
        Updater
    }
}
