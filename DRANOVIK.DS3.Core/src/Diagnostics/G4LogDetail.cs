/*
 * Describes one log detail read from XML: its id, log type, unit, attached command actions and the
 * text for the current culture.
 */
using System.Text;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Core.Diagnostics
{
    public class G4LogDetail : BaseResourcibleIdentifier
    {
        private CommandActionCollection actions;

        public string Text
        {
            get;
            set;
        }

        public string LogType
        {
            get;
            set;
        }

        public CommandActionCollection Actions
        {
            // The getter creates an empty collection on first use, so Actions is never null when
            // read, even after null was assigned.
            get
            {
                if (this.actions == null)
                {
                    this.actions = new CommandActionCollection();
                }
                return this.actions;
            }
            set
            {
                this.actions = value;
            }
        }

        public string Unit
        {
            get;
            set;
        }

        public override bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                this.ID = XmlAttributeHelper.GetString(node, "id");
                this.LogType = XmlAttributeHelper.GetString(node, "logType");
                // Actions come from the "actions" child element, while id, logType and unit are
                // attributes of the node itself. A null node returns false and changes nothing.
                this.Actions = Serializer.DeserializeList<ICommandAction, CommandActionCollection>(node.SelectSingleNode("actions"));
                this.Unit = XmlAttributeHelper.GetString(node, "unit");
                this.Resources.Deserialize(node);
                this.Text = Globalization.ResourceCollection.GetTextByCurrentCulture(node, "text");
                return true;
            }
            return false;
        }
     }
}
