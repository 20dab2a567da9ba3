namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Describes the interpretation types of the value of an option of an IInverterSetting.
    /// </summary>
    public enum InverterSettingOptionInterpretation
    {
        /// <summary>
        /// The option value is a real value. When this value is a number, it would be the value of
        /// an individual speciffic reserved option value of an IInverterSetting Instance.
        /// </summary>
        Value = 0,

        /// <summary>
        /// The option value is a mask to a real value. It means that all of the individual 
        /// pecifffic reserved options of an IInverterSetting Instance that are contained in the mask
        /// are valud.
        /// </summary>
        Mask,
    }
}
