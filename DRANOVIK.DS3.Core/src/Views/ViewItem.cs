using System;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Views
{
	/// <summary>
	/// One item of a view, as read from an "add", "replace", "insert" or "merge" element of a
	/// view file: its id, texts, title, profile, and the control and skin types that show it.
	/// </summary>
	public class ViewItem : BaseResourcibleIdentifier
	{
        #region Properties

        public string Title { get; set; }

        /// <summary>
        /// The profile a user needs to see the item; null or empty means everyone.
        /// </summary>
        public string Profile { get; set; }

        /// <summary>
        /// The control that shows the item, and a control to use instead of the default one for
        /// its kind; null when not given or unknown.
        /// </summary>
        public Type ControlType { get; set; }

        public Type SkinType { get; set; }

        /// <summary>
        /// The node the item was read from, for the controls to read further attributes.
        /// </summary>
        public XmlNode Xml { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the id and resources through the base, then the "title", "profile", "control"
        /// and "skin" attributes, and keeps the node.
        /// </summary>
        public override bool Deserialize(XmlNode node)
        {
            if (base.Deserialize(node))
            {
                this.Title = XmlAttributeHelper.GetString(node, "title");
                this.Profile = XmlAttributeHelper.GetString(node, "profile");
                this.ControlType = XmlAttributeHelper.GetType(node, "control");
                this.SkinType = XmlAttributeHelper.GetType(node, "skin");
                this.Xml = node;
                return true;
            }
            return false;
        }
        #endregion
	}
}
