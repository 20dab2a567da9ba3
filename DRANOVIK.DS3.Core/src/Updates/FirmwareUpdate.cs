/*
 * Describes one firmware update entry, read from an XML element's id, title and file attributes.
 * Deserialize returns false and leaves the properties unchanged when the node is null.
 */
using System;
using System.Text;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Updates
{

    public class FirmwareUpdate : BaseIdentifier, IXmlDeserializable
    {

        public String Title { get; set; }

        public string FileName { get; set; }
        
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                ID = XmlAttributeHelper.GetString(node, "id");
                Title = XmlAttributeHelper.GetString(node, "title");
                FileName = XmlAttributeHelper.GetString(node, "file");
                return true;
            }
            return false;
        }
    }
}
