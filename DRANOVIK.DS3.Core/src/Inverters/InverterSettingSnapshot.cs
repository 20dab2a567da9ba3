using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Inverters
{
	/// <summary>
	/// Pairs a setting identifier with a captured value of any type.
	/// </summary>
	public class InverterSettingSnapshot : BaseIdentifier
    {
        #region Properties

        public object Value { get; set; }

        #endregion
    }
}
