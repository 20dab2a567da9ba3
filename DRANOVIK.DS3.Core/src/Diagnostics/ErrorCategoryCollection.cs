/*
 * Holds error categories loaded from XML. DeserializeRoot reads the root element's title and
 * parent file name, and Deserialize fills the list from the node through the shared serializer.
 */
using System.Text;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Diagnostics
{
    public class ErrorCategoryCollection : BaseIdentifierCollection<ErrorCategory>, IXmlDeserializable
    {
        public string Title { get; set; }

        public string ParentFileName { get; set; }

        /// <summary>
        /// Linear scan that returns the first category whose Value equals the byte, or null when
        /// none matches.
        /// </summary>
        public ErrorCategory FindByValue(byte value)
        {
            foreach (ErrorCategory category in this)
            {
                if (category.Value == value) return category;
            }
            return null;
        }

        public bool DeserializeRoot(XmlNode node)
        {
            if (node != null)
            {
                Title = XmlAttributeHelper.GetString(node, "title");
                ParentFileName = XmlAttributeHelper.GetString(node, "parent");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false and adds nothing when the node is null.
        /// </summary>
        public bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Serializer.DeserializeList<ErrorCategory, ErrorCategoryCollection>(node, this);
                return true;
            }
            return false;
        }
    }
}
