namespace DRANOVIK.DS3.Windows {
    using System.Windows.Forms;
    using System.Xml;
    using DRANOVIK.DS3.Core.Globalization;
    using DRANOVIK.DS3.Utilities.Xml;
    using DRANOVIK.DS3.Core.Common;

    /// <summary>
    /// Label for UI
    /// </summary>
    public class Label : System.Windows.Forms.Label, IXmlDeserializable {
        public Label() 
            : base() {

            // Avoid redrawing the whole control when resizing.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Deserialize the label.
        /// </summary>
        /// <param name="node">xml node</param>
        /// <returns>true if success, otherwise false.</returns>
        public virtual bool Deserialize(XmlNode node) {
            if(node != null) {
                // The text is chosen for the current culture from the node's "text" entry.
                this.Text = ResourceCollection.GetTextByCurrentCulture(node, "text");
                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));
                // Set after the layout properties, so this padding and AutoSize always override
                // any values given in the layout.
                this.Padding = new Padding(0, 5, 0, 0);
                this.AutoSize = true;
                return true;
            }
            return false;
        }
    }
}
