/*
 * Describes one downloadable update, read from XML attributes: id, version, title, file name,
 * download URL and type. A missing type attribute falls back to Core through GetEnum's default
 * value. Deserialize returns false and changes nothing when the node is null.
 */
using System;
using System.Text;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Updates
{
    public class Update : BaseIdentifier, IXmlDeserializable
    {
        public String Title { get; set; }

        public string FileName { get; set; }

        public string DownloadUrl { get; set; }

        public UpdateType Type { get; set; }

        public Version Version { get; set; }


        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                ID = XmlAttributeHelper.GetString(node, "id");
                Version = XmlAttributeHelper.GetVersion(node, "version");
                Title = XmlAttributeHelper.GetString(node, "title");
                FileName = XmlAttributeHelper.GetString(node, "file");
                DownloadUrl = XmlAttributeHelper.GetString(node, "url");
                Type = (UpdateType)XmlAttributeHelper.GetEnum(node, "type", typeof(UpdateType), UpdateType.Core); ;
                return true;
            }
            return false;
        }
    }
}
