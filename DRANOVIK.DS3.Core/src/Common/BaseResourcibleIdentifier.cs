using System.Xml;
using DRANOVIK.DS3.Core.Globalization;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// An identified item with texts in several cultures, read from XML.
    /// </summary>
    public abstract class BaseResourcibleIdentifier : BaseIdentifier, IResourcible, IXmlDeserializable
    {
        #region Fields

        private ResourceCollection resources;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first read, so it is never null.
        /// </summary>
        public ResourceCollection Resources
        {
            get
            {
                if (this.resources == null)
                {
                    this.resources = new ResourceCollection();
                }
                return this.resources;
            }
        }

        #endregion

        #region IXmlDeserializable Members

        /// <summary>
        /// Reads the "id" attribute and the "resource" children of the node. A null node returns
        /// false and changes nothing.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                this.ID = XmlAttributeHelper.GetString(node, "id");
                this.Resources.Deserialize(node);
                return true;
            }
            return false;
        }

        #endregion
    }
}
