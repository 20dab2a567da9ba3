using System;
using System.ComponentModel;
using System.Globalization;

namespace DRANOVIK.DS3.Utilities
{
	/// <summary>
	/// Wandelt Werte in andere Typen um, kulturunabhängig (Punkt als Dezimal-Separator).
	/// </summary>
	public static class TypeHelper
	{
		public static T ConvertTo<T>(object value)
		{
			return (T)ConvertTo(typeof(T), value);
		}

		/// <summary>
		/// null bleibt null (bzw. der Standardwert eines Werttyps), Version wird aus ihrer Textform gelesen. Sonst wird der TypeConverter
		/// des Quell- oder Zieltyps benutzt, zuletzt Convert.ChangeType.
		/// </summary>
		public static object ConvertTo(Type targetType, object value)
		{
			if (value == null || value is DBNull)
			{
				return targetType.IsValueType ? Activator.CreateInstance(targetType) : null;
			}
			if (targetType.IsInstanceOfType(value))
			{
				return value;
			}

			if (targetType == typeof(Version))
			{
				return Version.Parse(value.ToString());
			}
			TypeConverter target = TypeDescriptor.GetConverter(targetType);
			if (target.CanConvertFrom(value.GetType()))
			{
				return target.ConvertFrom(null, CultureInfo.InvariantCulture, value);
			}
			TypeConverter source = TypeDescriptor.GetConverter(value.GetType());
			if (source.CanConvertTo(targetType))
			{
				return source.ConvertTo(null, CultureInfo.InvariantCulture, value, targetType);
			}
			return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
		}
	}
}
