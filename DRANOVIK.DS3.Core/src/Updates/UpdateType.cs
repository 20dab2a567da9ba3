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
        Updater,
        BinariesLanguageEnglish,
        BinariesLanguageGerman,
        Ds3Registration,
        // Names the update manager uses for the same types.
        ApplicationBinaries = Client, Firmwares = Firmware, Ds3Updater = Updater
    }
}
