namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Variant numbers (InverterIdentification.Variant) that code outside the plug-ins treats
    /// specially.
    /// </summary>
    public static class InverterVariants
    {
        /// <summary>
        /// The iMicro, whose firmware reports some versions with major and minor swapped. No
        /// plug-in in this code base handles it and its variant number is not known here, so the
        /// value is one no device reports; enter the real number to turn the handling on.
        /// </summary>
        public const int iMicro = -1;
    }
}
