using System.Xml;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Views
{
	public class ViewItemOptionCollection : BaseIdentifierCollection<ViewItemOption>, IXmlDeserializable
    {
        #region Methods

        /// <summary>
        /// Adds one ViewItemOption for each "option" child of the node. Returns false only for a
        /// null node.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if ( node != null )
            {
                Serializer.DeserializeList<ViewItemOption>(node, "option", this);
                return true;
            }
            return false;
        }
        #endregion
    }
}
