/*
 * Collection of view groups filled from XML.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;
using System.Xml;

namespace DRANOVIK.DS3.Core.Views
{
    public class ViewGroupCollection : BaseIdentifierCollection<ViewGroup>, IXmlDeserializable
    {
        #region IXmlDeserializable Members

        public virtual bool Deserialize(System.Xml.XmlNode node)
        {
            if (node != null)
            {
                // Each "group" child of node is deserialized and added to this collection; a null
                // node returns false and adds nothing.
                Serializer.DeserializeList<ViewGroup>(node, "group", this);
                return true;
            }
            return false;
        }
        #endregion
    }
}
