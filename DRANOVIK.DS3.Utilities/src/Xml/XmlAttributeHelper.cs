using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Xml;

using DRANOVIK.DS3.Utilities.Text;

namespace DRANOVIK.DS3.Utilities.Xml
{
	/// <summary>
	/// Utility-Klasse um Werte aus XML-Attributen (XmlAttribute oder XmlElement)
	/// zu holen.
	/// </summary>
	public class XmlAttributeHelper
	{
		/// <summary>
		/// Liefert Kultur-Informationen für die angegebene Region zurück. Wird z.B. verwendet,
		/// um die Dezimal-Schreibweise von Fließkommazahlen sicherzustellen.
		/// </summary>
		/// <remarks>
		/// Um die internationale Lesbarkeit von XML-Dateien sicherzustellen, soll die Dezimal-
		/// Schreibweise nach angelsächsischem Muster, d.h. mit einem Punkt "." als 
		/// Dezimal-Separator erfolgen.
		/// </remarks>
		private static CultureInfo GetCultureInfo()
		{
			// Reading and writing both use this fixed culture, so a decimal point "." is used no
			// matter which culture the machine runs under. Changing it on only one side breaks the
			// round trip.
			return CultureInfo.GetCultureInfo("en-US");
		}

		/// <summary>
		/// Liest einen Attributwert aus einem XML-Element aus und konvertiert
		/// diesen in den angegebenen Datentyp.
		/// </summary>
		/// <param name="node">XML-Knoten.</param>
		/// <param name="type">Zieldatentyp.</param>
		/// <param name="attributeName">Attributbezeichnung.</param>
		public static object GetValue(XmlNode node, Type type, string attributeName)
		{
			// A missing attribute, a null node, or a node without attributes yields null. A null
			// target type yields the raw string.
			string old = GetString(node, attributeName);
			if (old == null)
			{
				return null;
			}
			if (type == null)
			{
				return old;
			}

			// falls Datentyp schon stimmt, gib den Wert zurück
			Type oldType = old.GetType();
			if (oldType == type)
			{
				return old;
			}

			// Conversion uses the target type's TypeConverter from string. If that converter
			// cannot convert from string, the raw string is returned, so the caller may get a
			// string instead of the requested type.
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			if (converter.CanConvertFrom(oldType))
			{
				return converter.ConvertFrom(old);
			}
			else
			{
				return old;
			}
		}

		/// <summary>
		/// Liefert einen AttributWert aus dem angegebenen XML-Element zurück bzw. null,
		/// falls der Wert nicht angegeben wurde.
		/// </summary>
		public static string GetString(XmlNode node, string attributeName)
		{
			return GetString(node, attributeName, null);
		}
		/// <summary>
		/// Liefert einen AttributWert aus dem angegebenen XML-Element zurück. 
		/// </summary>
		/// <param name="defaultValue">Standardwert, falls Attribut im XmlElement nicht vorhanden</param>
		public static string GetString(XmlNode node, string attributeName, string defaultValue)
		{
			// Both a null node and a node without an attribute collection fall through to the
			// default value.
			if (node != null && node.Attributes != null)
			{
				XmlAttribute attribute = node.Attributes[attributeName];
				if (attribute != null)
				{
					return attribute.InnerText;
				}
			}
			return defaultValue;
		}
		
		/// <summary>
		/// Liefert einen AttributWert aus der angegebenen XML als Boolean-Wert zurück. 
		/// </summary>
		public static bool GetBoolean(XmlNode node, string attributeName)
		{
			return GetBoolean(node, attributeName, false);
		}
		/// <summary>
		/// Liefert einen AttributWert aus der angegebenen XML als Boolean-Wert zurück. Fehlt
		/// das Attribut, wird der angegebene Standardwert geliefert.
		/// </summary>
		public static bool GetBoolean(XmlNode node, string attributeName, bool defaultValue)
		{
			string strValue = GetString(node, attributeName);
			if (strValue != null)
			{
				// Only "true", "1" and "yes" are true, in any letter case. Any other value that is
				// present gives false rather than the default. SetValue(bool) writes "1" or "0",
				// which reads back correctly.
				IList list = new string[] { "true", "1", "yes" };
				return list.Contains(strValue.ToLower());
			}
			return defaultValue;
		}
		
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Int32-Wert zurück.
		/// </summary>
		public static int GetInt32(XmlNode node, string attributeName)
		{
			return GetInt32(node, attributeName, 0);
		}
		/// <summary>
		/// Liefert einen AttributWert aus der angegebenen XML als Int32-Wert zurück. Ist
		/// der Wert leer oder meldet der Parser einen Fehler, wird der angegebene Standardwert geliefert.
		/// </summary>
		public static int GetInt32(XmlNode node, string attributeName, int defaultValue)
		{
			// int.Parse uses the current culture here. A missing value or a parse failure both
			// return the default.
			try
			{
				string strValue = GetString(node, attributeName);
				if (strValue != null)
				{
					return int.Parse(strValue);
				}
			}
			catch 
			{
			}
			return defaultValue;
		}
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Single-Wert (float) zurück.
		/// </summary>
		public static float GetSingle(XmlNode node, string attributeName)
		{
			return GetSingle(node, attributeName, 0);
		}
		/// <summary>
		/// Liefert einen AttributWert aus der angegebenen XML als Single-Wert (float) zurück. Ist
		/// der Wert leer oder meldet der Parser einen Fehler, wird der angegebene Standardwert geliefert.
		/// </summary>
		public static float GetSingle(XmlNode node, string attributeName, int defaultValue)
		{
			try
			{
				string strValue = GetString(node, attributeName);
				if (strValue != null)
				{
					// A failure of float.Parse is swallowed and the default is returned.
					return float.Parse(strValue, GetCultureInfo());
				}
			}
			catch 
			{
			}
			return defaultValue;
		}
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Double-Wert zurück.
		/// </summary>
		public static double GetDouble(XmlNode node, string attributeName)
		{
			return GetDouble(node, attributeName, 0.0);
		}
		/// <summary>
		/// Liefert einen AttributWert aus der angegebenen XML als Double-Wert zurück. Ist
		/// der Wert leer oder meldet der Parser einen Fehler, wird der angegebene Standardwert geliefert.
		/// </summary>
		public static double GetDouble(XmlNode node, string attributeName, double defaultValue)
		{
			try
			{
				string strValue = GetString(node, attributeName);
				if (strValue != null)
				{
					return double.Parse(strValue, GetCultureInfo());
				}
			}
			catch 
			{
			}
			return defaultValue;
		}
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als DateTime-Wert zurück.	
		/// </summary>
		public static DateTime GetDateTime(XmlNode node, string attributeName)
		{
			return GetDateTime(node, attributeName, DateTime.MinValue);
		}
		/// <summary>
		/// Liefert einen AttributWert aus der angegebenen XML als DateTime-Wert zurück. Ist
		/// der Wert leer oder meldet der Parser einen Fehler, wird der angegebene Standardwert geliefert.
		/// </summary>
		public static DateTime GetDateTime(XmlNode node, string attributeName, DateTime defaultValue)
		{
			try
			{
				string strValue = GetString(node, attributeName);
				if (strValue != null)
				{
					// Dates are parsed in the fixed culture, which matches how SetValue(DateTime)
					// writes them.
					return DateTime.Parse(strValue, GetCultureInfo());
				}
			}
			catch 
			{
			}
			return defaultValue;
		}
		
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Byte-Wert zurück.
		/// </summary>
		public static byte GetByte(XmlNode node, string attributeName)
		{
			return GetByte(node, attributeName, 0);
		}
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Byte-Wert zurück. Ist
		/// der Wert leer oder meldet der Parser einen Fehler, wird der angegebene Standardwert geliefert.
		/// </summary>
		public static byte GetByte(XmlNode node, string attributeName, byte defaultValue)
		{
			try
			{
				string strValue = GetString(node, attributeName);
				if (strValue != null)
				{
					return byte.Parse(strValue, GetCultureInfo());
				}
			}
			catch 
			{
			}
			return defaultValue;
		}
		
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als enum-Wert zurück.
		/// </summary>
		public static object GetEnum(XmlNode node, string attributeName, Type enumType, object defaultValue)
		{
			try
			{
				string strValue = GetString(node, attributeName);
				if (strValue != null)
				{
					// Enum names are matched without regard to letter case. An unknown name
					// returns defaultValue.
					return Enum.Parse(enumType, strValue, true);
				}
			}
			catch 
			{
			}
			return defaultValue;
		}
		
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Guid-Wert zurück.
		/// </summary>
		public static Guid GetGuid(XmlNode node, string attributeName)
		{
			return GetGuid(node, attributeName, Guid.Empty);
		}
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Guid-Wert zurück. Ist
		/// der Wert leer oder meldet der Parser einen Fehler, wird der angegebene Standardwert geliefert.
		/// </summary>
		public static Guid GetGuid(XmlNode node, string attributeName, Guid defaultValue)
		{
			try
			{
				string strValue = GetString(node, attributeName);
				if (strValue != null)
				{
					return new Guid(strValue);
				}
			}
			catch 
			{
			}
			return defaultValue;
		}		
		
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Type-Wert (typeof(?)) zurück.
		/// </summary>
		public static Type GetType(XmlNode node, string attributeName)
		{
			return GetType(node, attributeName, null);
		}
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Type-Wert (typeof(?)) zurück. Ist
		/// der Wert leer oder meldet der Parser einen Fehler, wird der angegebene Standardwert geliefert.
		/// </summary>
		public static Type GetType(XmlNode node, string attributeName, Type defaultValue)
		{
			try
			{
				string strValue = GetString(node, attributeName);
				if (strValue != null)
				{
					// Type.GetType returns null, not defaultValue, when a present name cannot be
					// resolved.
					return Type.GetType(strValue);
				}
			}
			catch 
			{
			}
			return defaultValue;
		}
		/// <summary>
		/// Liefert einen Attributwert aus dem angegebenen XML als Instanz dranovik durch
		/// das Attribut gegebenen Typ's zurück (zb "System.Windows.Forms.Label, Assembly").
		/// </summary>
		public static object GetTypeInstance(XmlNode node, string attributeName)
		{
			Type type = GetType(node, attributeName);
			if (type == null) return null;
			// The type needs a public parameterless constructor. Exceptions from Activator are not
			// caught here.
			return Activator.CreateInstance(type);
		}
		/// <summary>
		/// Liefert einen Attributwert aus dem angegebenen XML als Instanz dranovik durch
		/// das Attribut gegebenen Typ's zurück (zb "System.Windows.Forms.Label, Assembly").
		/// </summary>
		public static T GetTypeInstance<T>(XmlNode node, string attributeName) where T : class
		{
			// If the created instance is not a T, null is returned even though an object was
			// constructed.
			return (GetTypeInstance(node, attributeName) as T);
		}
		
		/// <summary>
		/// Liefert einen Attributwert aus der angegebenen XML als Version-Wert zurück.
		/// </summary>
		public static Version GetVersion(XmlNode node, string attributeName)
		{
			string value = GetString(node, attributeName, null);
			// A missing value, or one rejected by CommonStrings.NotEmpty, gives null. A malformed
			// version string throws from the Version constructor.
			if (!CommonStrings.NotEmpty(value)) return null;
			return new Version(value);
		}

		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		/// <param name="node">XML-Knoten.</param>
		/// <param name="attributeName">Attributname.</param>
		/// <param name="value">Neuer Attributwert.</param>
		public static void SetValue(XmlNode node, string attributeName, object value)
		{
			// object.ToString uses the current culture. Use the typed overloads below for
			// culture-independent numbers and dates.
			SetValue(node, attributeName, value != null ? value.ToString() : null);
		}
		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		public static void SetValue(XmlNode node, string attributeName, string value)
		{
			if (node != null)
			{
				XmlAttribute attribute = node.Attributes[attributeName, node.NamespaceURI];
				// existiert das Attribut bereits, aktualisiere dessen Wert
				if (attribute != null)
				{
					attribute.InnerText = value;
				}
				// andernfalls: erstelle ein neues Attribut
				else
				{
					// The node must belong to a document, because the new attribute is created
					// through OwnerDocument.
					attribute = node.OwnerDocument.CreateAttribute(attributeName, node.OwnerDocument.NamespaceURI);
					attribute.InnerText = value;
					node.Attributes.Append(attribute);
				}
			}
		}
		
		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		public static void SetValue(XmlNode node, string name, int value)
		{
			SetValue(node, name, value.ToString());
		}
		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		public static void SetValue(XmlNode node, string name, DateTime value)
		{
			// The date is written in the fixed culture so that GetDateTime can parse it back.
			string dtv = value.ToString(GetCultureInfo());
			SetValue(node, name, dtv);
		}
		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		public static void SetValue(XmlNode node, string name, float value)
		{
			SetValue(node, name, value.ToString(GetCultureInfo()));
		}
		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		public static void SetValue(XmlNode node, string name, double value)
		{
			SetValue(node, name, value.ToString(GetCultureInfo()));
		}
		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		public static void SetValue(XmlNode node, string name, bool value)
		{
			// The "1"/"0" form is accepted as true/false by both GetBoolean and ParseValue.
			SetValue(node, name, value ? "1" : "0");
		}
		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		public static void SetValue(XmlNode node, string name, Guid value)
		{
			// Guid.Empty is written as an empty value. GetGuid fails to parse it and falls back to
			// its default, Guid.Empty.
			SetValue(node, name, value.Equals(Guid.Empty) ? null : value.ToString());
		}
		/// <summary>
		/// Setzt den Wert dranovik angegebenen XML-Attributs. Existiert das Attribut nicht,
		/// wird das Attribut neu angelegt.
		/// </summary>
		public static void SetValue(XmlNode node, string name, Type type)
		{
			SetValue(node, name, type != null ? type.FullName : null);
		}

		/// <summary>
		/// Versucht, über die Properties eines Types Felder mit gleichen Namen im XmlNode 
		/// zu finden und reicht die Werte ggf. an die Properties weiter.
		/// Nur primitive Datentypen werden unterstützt.
		/// </summary>
		public static void AssignProperties(object obj, XmlNode node)
        {
			// A null node does nothing, and obj must not be null. Attribute names match public
			// members without regard to case, and the first matching member wins.
			if (node != null)
			{
				Type type = obj.GetType();
				MemberInfo[] propertiesAndFields = type.GetMembers();

				// iterate through the defined attributes and try to find a property
				// with the given name. If found, the property value is set with
				// the value defined in the XML node
				foreach (XmlAttribute attribute in node.Attributes)
				{
					foreach (MemberInfo member in propertiesAndFields)
					{
						if (String.Compare(member.Name, attribute.Name, true) == 0)
						{
							if (member.MemberType == MemberTypes.Property)
							{
								// Parse exceptions for malformed values propagate out of
								// AssignProperties. For unsupported member types, the member is
								// left unchanged.
								ParseKnownProperty(obj, (PropertyInfo) member, attribute.Value);
							}
							else if (member.MemberType == MemberTypes.Field)
							{
								ParseKnownField(obj, (FieldInfo) member, attribute.Value);
							}
							break;
						}
					}
				}
			}
		}

		protected static bool ParseKnownProperty(object obj, PropertyInfo property, string value)
		{
			object applicableValue = ParseValue(property.PropertyType, value);
			if (applicableValue != null)
			{
				property.SetValue(obj, applicableValue, null);
			}

			return (applicableValue != null);
		}

		protected static bool ParseKnownField(object obj, FieldInfo field, string value)
		{
			object applicableValue = ParseValue(field.FieldType, value);
			if (applicableValue != null)
			{
				field.SetValue(obj, applicableValue);
			}

			return (applicableValue != null);
		}

		/// <summary>
		/// Versucht den type.ToString() Wert zu einem entsprechenden, primitiven 
		/// Datentyp (und dessen Repräsentation) zu parsen und liefert den geparsten Wert 
		/// zurück.
		/// </summary>
		protected static object ParseValue(Type type, string value)
		{
			// Returns null for any type not listed, which callers treat as "not assigned".
			object applicableValue = null;
			if (type.Equals(typeof(String)))
			{
				applicableValue = value;
			}
			else if (type.Equals(typeof(Int16)))
			{
				// The integer parses use the current culture. Only the floating-point, decimal and
				// date parses use the fixed culture.
				applicableValue = Int16.Parse(value);
			}
			else if (type.Equals(typeof(Int32)))
			{
				applicableValue = Int32.Parse(value);
			}
			else if (type.Equals(typeof(Int64)))
			{
				applicableValue = Int64.Parse(value);
			}
			else if (type.Equals(typeof(Single)))
			{
				applicableValue = Single.Parse(value, GetCultureInfo());
			}
			else if (type.Equals(typeof(Double)))
			{
				applicableValue = Double.Parse(value, GetCultureInfo());
			}
			else if (type.Equals(typeof(Boolean)))
			{
				// This accepts more forms than GetBoolean, including "-1" and "ja". Anything else
				// is false.
				IList list = new string[] { "1", "-1", "true", "yes", "ja" };
				applicableValue = list.Contains(value.ToLower());
			}
			else if (type.Equals(typeof(Decimal)))
			{
				applicableValue = Decimal.Parse(value, GetCultureInfo());
			}
			else if (type.Equals(typeof(DateTime)))
			{
				applicableValue = DateTime.Parse(value, GetCultureInfo());
			}
			else if (type.Equals(typeof(Color)))
			{
				// Color is a struct, so an unknown name still yields a value and the member is
				// assigned.
				applicableValue = Color.FromName(value);
			}
			else if (type.IsEnum)
			{
				applicableValue = Enum.Parse(type, value, true);
			}
			return applicableValue;
		}
	}
}
