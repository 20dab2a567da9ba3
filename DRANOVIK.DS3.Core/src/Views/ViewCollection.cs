/*
 * Top-level list of views. DeserializeRoot reads the root element's title and parent file name,
 * and Deserialize applies the root's children as view edit commands.
 */
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Globalization;
using DRANOVIK.DS3.Utilities.Text;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Views
{
    public class ViewCollection : BaseViewItemCollection<View>, IXmlRootDeserializable
    {
        public string Title { get; set; }

        public string ParentFileName { get; set; }

        public virtual bool DeserializeRoot(XmlNode node)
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
        /// Same outcome as the base method: a null node returns false before the base is called,
        /// and otherwise true is returned.
        /// </summary>
        public override bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                base.Deserialize(node);
                return true;
            }
            return false;
        }
    }
}
