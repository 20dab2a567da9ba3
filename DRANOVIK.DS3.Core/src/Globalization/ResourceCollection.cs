/*
 * Picks localized text from a list of resources, each tagged with a culture. A lookup matches the
 * requested culture name against each resource's culture by case-insensitive prefix, and falls
 * back to en-US when nothing matches. The instance text getters turn a missing, empty or "???"
 * text into a default supplied by the caller. The static overloads build a temporary collection
 * from a named child of an XML element, so one value can be read without keeping a collection.
 * Overloads that take no culture use the current thread's UI culture.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Text;

namespace DRANOVIK.DS3.Core.Globalization
{
    public class ResourceCollection : List<Resource>, IXmlDeserializable
    {
        public Resource FindByCurrentCulture()
        {
            return FindByCulture(Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Returns the first resource whose culture is a prefix of the requested one, so "de-DE"
        /// matches a resource tagged "de" or "de-DE", whichever comes first in the list. On no
        /// match it retries once with en-US, and the en-us check stops that retry from recursing. A
        /// null culture throws at ToLower.
        /// </summary>
        public Resource FindByCulture(string culture)
        {
            culture = culture.ToLower();
            Resource resource = Find(r => culture.StartsWith(r.Culture.ToLower()));
            if ((resource == null) && (culture != "en-us"))
            {
                resource = FindByCulture("en-US");
            }
            return resource;
        }

        public string GetTextByCurrentCulture()
        {
            return GetTextByCurrentCulture(null);
        }

        public string GetTextByCurrentCulture(string defaultValue)
        {
            return GetTextByCulture(Thread.CurrentThread.CurrentUICulture.Name, defaultValue);
        }

        public string GetTextByCulture(string culture)
        {
            return GetTextByCulture(culture, null);
        }

        public string GetTextByCulture(string culture, string defaultValue)
        {
            Resource resource = FindByCulture(culture);
            // "???" counts as no text here, so such entries yield the default; the static
            // node-based overloads do not check for it.
            if ((resource == null) || !CommonStrings.NotEmpty(resource.Text) || (resource.Text == "???"))
            {
                return defaultValue;
            }
            return resource.Text;
        }

        public static string GetTextByCurrentCulture(XmlNode node, string nodeName)
        {
            return GetTextByCurrentCulture(node, nodeName, null);
        }

        public static string GetTextByCurrentCulture(XmlNode node, string nodeName, string defaultValue)
        {
            return GetTextByCulture(node, nodeName, Thread.CurrentThread.CurrentUICulture.Name, defaultValue);
        }

        public static string GetTextByCulture(XmlNode node, string nodeName, string culture)
        {
            return GetTextByCulture(node, nodeName, culture, null);
        }

        /// <summary>
        /// Parses the child selected by nodeName on every call, so node must not be null. If the
        /// child is missing, the collection stays empty, both lookups find nothing and the default
        /// is returned.
        /// </summary>
        public static string GetTextByCulture(XmlNode node, string nodeName, string culture, string defaultValue)
        {
            ResourceCollection resources = new ResourceCollection();
            resources.Deserialize(node.SelectSingleNode(nodeName));

            Resource resource = resources.FindByCulture(culture);
            if ((resource == null) || !CommonStrings.NotEmpty(resource.Text))
            {
                return defaultValue;
            }
            return resource.Text;
        }

        public string GetLongTextByCurrentCulture()
        {
            return GetLongTextByCurrentCulture(null);
        }

        public string GetLongTextByCurrentCulture(string defaultValue)
        {
            return GetLongTextByCulture(Thread.CurrentThread.CurrentUICulture.Name, defaultValue);
        }

        public string GetLongTextByCulture(string culture)
        {
            return GetLongTextByCulture(culture, null);
        }

        public string GetLongTextByCulture(string culture, string defaultValue)
        {
            Resource resource = FindByCulture(culture);
            // Same rules as GetTextByCulture, including the "???" check, applied to LongText.
            if ((resource == null) || !CommonStrings.NotEmpty(resource.LongText) || (resource.LongText == "???"))
            {
                return defaultValue;
            }
            return resource.LongText;
        }

        public static string GetLongTextByCurrentCulture(XmlNode node, string nodeName)
        {
            return GetLongTextByCurrentCulture(node, nodeName, null);
        }

        public static string GetLongTextByCurrentCulture(XmlNode node, string nodeName, string defaultValue)
        {
            return GetLongTextByCulture(node, nodeName, Thread.CurrentThread.CurrentUICulture.Name, defaultValue);
        }

        public static string GetLongTextByCulture(XmlNode node, string nodeName, string culture)
        {
            return GetLongTextByCulture(node, nodeName, culture, null);
        }

        public static string GetLongTextByCulture(XmlNode node, string nodeName, string culture, string defaultValue)
        {
            ResourceCollection resources = new ResourceCollection();
            resources.Deserialize(node.SelectSingleNode(nodeName));

            Resource resource = resources.FindByCulture(culture);
            if ((resource == null) || !CommonStrings.NotEmpty(resource.LongText))
            {
                return defaultValue;
            }
            return resource.LongText;
        }

        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                // Reads the node's "resource" children into this list through the shared
                // serializer; returns false only for a null node.
                Serializer.DeserializeList<Resource>(node, "resource", this);
                return true;
            }
            return false;
        }
    }
}
