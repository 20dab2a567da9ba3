using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Globalization
{
	public class Resource : IXmlDeserializable
    {
        #region Properties

        public string Culture
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }

        public string LongText { get; set; }
        #endregion
        #region Methods

        /// <summary>
        /// Fills culture, text and long text from attributes of the node. Returns false only for a
        /// null node; the element's content is not read.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                this.Culture = XmlAttributeHelper.GetString(node, "culture");
                this.Text = XmlAttributeHelper.GetString(node, "text");
                this.LongText = XmlAttributeHelper.GetString(node, "longtext");
                return true;
            }
            return false;
        }
        #endregion
    }
}
