/*
 * Extends the WinForms text box with double-buffered painting and loading from an XML node.
 */
using System.Windows.Forms;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Globalization;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Windows
{
    public class TextBox : System.Windows.Forms.TextBox, IXmlDeserializable
    {
        public TextBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                // Text comes from the node's "text" resource for the current culture before the
                // "properties" child is applied; a null node changes nothing and returns false.
                Text = ResourceCollection.GetTextByCurrentCulture(node, "text"); 
                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));
                return true;
            }
            return false;
        }
    }
}
