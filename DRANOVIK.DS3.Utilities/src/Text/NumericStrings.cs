using System;
using System.Globalization;

namespace DRANOVIK.DS3.Utilities.Text
{
	/// <summary>
	/// Utility-Klasse zur Handhabung von nummerischen Zeichenketten.
	/// </summary>
	public class NumericStrings
	{
		public static bool IsNumeric(string value)
		{
			double result;
			// The Integer style allows only whitespace and a leading sign, so "1.5" and "1,000"
			// are rejected. The current culture applies.
			return double.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out result);
		}

		public static bool IsDecimal(string value)
		{
			try
			{
				// Parses with the current culture, so the accepted decimal separator depends on
				// the machine.
				decimal.Parse(value);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static bool HasDecimalPlace(decimal value)
		{
			// Converting to double can lose digits for very large or very precise decimals.
			return HasDecimalPlace((double)value);
		}
		public static bool HasDecimalPlace(double value)
		{
			// Example: 2.5 is true and 3.0 is false. For -2.5, the floor is -3, so it is also
			// true.
			return Math.Floor(value) != value;
		}

		/// <summary>
		/// Liefert die Format-Zeichenkette in Abhängigkeit davon, ob der gegebene Wert
		/// eine Dezimalstelle enthält oder nicht. Dient dazu, {0:F2}-Notation abhängig
		/// vom Datenwert zu verwenden.
		/// </summary>
		public static string FormatDecimalPlaceCond(decimal value, string formatWithDecimal, string formatWithoutDecimal)
		{
			// Example: "{0:F2}" and "{0:F0}" give "2.50" for 2.5 and "3" for 3.
			return String.Format(
				HasDecimalPlace(value) ? formatWithDecimal : formatWithoutDecimal, 
				value); 
		}
		/// <summary>
		/// Liefert die Format-Zeichenkette in Abhängigkeit davon, ob der gegebene Wert
		/// eine Dezimalstelle enthält oder nicht. Dient dazu, {0:F2}-Notation abhängig
		/// vom Datenwert zu verwenden.
		/// </summary>
		public static string FormatDecimalPlaceCond(double value, string formatWithDecimal, string formatWithoutDecimal)
		{
			return String.Format(
				HasDecimalPlace(value) ? formatWithDecimal : formatWithoutDecimal, 
				value);
		}
	}
}
