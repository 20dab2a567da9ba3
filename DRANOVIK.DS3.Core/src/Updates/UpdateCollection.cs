using DRANOVIK.DS3.Core.Common;
using System.Xml;

namespace DRANOVIK.DS3.Core.Updates
{
	public class UpdateCollection : BaseIdentifierCollection<Update>, IXmlDeserializable
    {
        #region Methods

        /// <summary>
        /// Adds one Update for each "update" child of the node.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Serializer.DeserializeList<Update>(node, "update", this);
                return true;
            }
            return false;
        }
        #endregion
	}
}
