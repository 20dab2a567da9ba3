namespace DRANOVIK.DS3.Utilities.Text
{
	/// <summary>
	/// Prüfungen für Zeichenketten.
	/// </summary>
	public static class CommonStrings
	{
		/// <summary>
		/// Ist die Zeichenkette weder null noch leer?
		/// </summary>
		public static bool NotEmpty(string value)
		{
			return !string.IsNullOrEmpty(value);
		}
	}
}
