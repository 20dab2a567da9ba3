/*
 * WinForms panel with double-buffered painting to reduce flicker, which can configure itself from
 * an XML node.
 */
using System.Windows.Forms;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Globalization;
using DRANOVIK.DS3.Utilities.Xml;
using System.Xml;

namespace DRANOVIK.DS3.Windows
{
    public class Panel : System.Windows.Forms.Panel, IXmlDeserializable
    {
        #region Constructors

        public Panel()
        {
            SetStyle(ControlStyles.UserPaint,true);
            SetStyle(ControlStyles.AllPaintingInWmPaint,true );
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles(); 
        }

        #endregion Constructors

        #region IXmlDeserializable Members

        /// <summary>
        /// A null node returns false and changes nothing. Otherwise Text comes from the node's
        /// "text" resource for the current culture, and XmlAttributeHelper applies the "properties"
        /// child to this control before the method returns true.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                this.Text = ResourceCollection.GetTextByCurrentCulture(node, "text");

                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));

                return true;
            }

            return false;
        }

        #endregion
    }
}
