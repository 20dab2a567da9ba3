using System.Xml;

namespace DRANOVIK.DS3.Utilities.Xml
{
	/// <summary>
	/// Utility-Klasse zum Aufbau und Lesen von XML-Knoten.
	/// </summary>
	public static class XmlHelper
	{
		/// <summary>
		/// Legt unterhalb des angegebenen Knotens (auch eines XmlDocument) ein neues Element an
		/// und liefert es zurück.
		/// </summary>
		public static XmlNode CreateChildNode(XmlNode node, string name)
		{
			XmlDocument document = (node as XmlDocument) ?? node.OwnerDocument;
			return node.AppendChild(document.CreateElement(name));
		}

		/// <summary>
		/// Liefert einen AttributWert des Knotens bzw. null, siehe XmlAttributeHelper.GetString.
		/// </summary>
		public static string GetString(this XmlNode node, string attributeName)
		{
			return XmlAttributeHelper.GetString(node, attributeName);
		}
	}
}
