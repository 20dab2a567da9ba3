using System;

namespace DRANOVIK.DS3.Utilities.Serialization
{
	/// <summary>
	/// Wandelt Werte in Zeichenketten um und Zeichenketten zurück in Werte dranovik angegebenen Typs.
	/// </summary>
	public static class SerializationHelper
	{
		/// <summary>
		/// The string form comes from TypeHelper, and DeserializeFromString converts back through
		/// the same helper, so values are expected to round-trip between the two.
		/// </summary>
		public static string SerializeToString(object value)
		{
			return TypeHelper.ConvertTo<string>(value);
		}

		public static object DeserializeFromString(Type targetType, string value)
		{
			return TypeHelper.ConvertTo(targetType, value);
		}
	}
}
