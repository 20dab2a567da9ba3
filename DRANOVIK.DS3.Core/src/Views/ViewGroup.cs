using System.Xml;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Core.Views
{
	public class ViewGroup : ViewItem
	{
        private ViewItemCollection items;

        public ViewItemCollection Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new ViewItemCollection();
                }
                return items;
            }
        }

        #region Methods

        /// <summary>
        /// Reads the profile attribute, then the child items, only after the base accepts the node.
        /// </summary>
        public override bool Deserialize(XmlNode node)
        {
            if (base.Deserialize(node))
            {
                this.Profile = XmlAttributeHelper.GetString(node, "profile");
                Items.Deserialize(node);
                return true;
            }
            return false;
        }
        #endregion
    }
}
