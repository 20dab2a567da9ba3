/*
 * Fills a profile list from the "profile" child elements of an XML node; Deserialize returns false
 * only when the node is null.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Security
{
    public class ProfileCollection : BaseIdentifierCollection<Profile>, IXmlDeserializable
    {
        public virtual bool Deserialize(System.Xml.XmlNode node)
        {
            if (node != null)
            {
                Serializer.DeserializeList<Profile>(node, "profile", this);
                return true;
            }
            return false;
        }
    }
}
