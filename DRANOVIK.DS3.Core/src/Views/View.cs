/*
 * A view is a view group that also keeps child views. Deserialize reads the id, localized
 * resources, title, control and skin types and profile. It then splits the element's children:
 * those typed 'view' go to ChildViews, which applies them as edit commands, and all others go to
 * Items. The source element is kept in Xml.
 */
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Globalization;
using DRANOVIK.DS3.Utilities.Text;
using DRANOVIK.DS3.Utilities.Xml;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.DS3.Core.Views
{
    public class View : ViewGroup
    {
        private ViewCollection childViews;
        public ViewCollection ChildViews
        {
            get
            {
                if (childViews == null) childViews = new ViewCollection();
                return childViews;
            }
            set
            {
                childViews = value;
            }
        }
        public bool Changed { get; set; }
        public override bool  Deserialize(XmlNode node)
        {
            if (node != null)
            {
                ID = XmlAttributeHelper.GetString(node, "id");
                Resources.Deserialize(node);

                Title = XmlAttributeHelper.GetString(node, "title");

                ControlType = XmlAttributeHelper.GetType(node, "control");
                SkinType = XmlAttributeHelper.GetType(node, "skin");
                Profile = XmlAttributeHelper.GetString(node, "profile");

                // The two XPath filters are complements, so every child element goes to exactly
                // one of the two collections.
                ChildViews.Deserialize(node.SelectNodes("*[@type = 'view']"));
                Items.Deserialize(node.SelectNodes("*[(not(@type)) or (@type != 'view')]"));

                Xml = node;

                return true;
            }
            return false;
        }
    }
}
