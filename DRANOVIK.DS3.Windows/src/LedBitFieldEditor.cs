/*
 * Shows an inverter bit field as a read-only tree of LED-style nodes, one per option of the view
 * editor. InitializeEditor builds the nodes, each tagged with its matching setting option, and
 * records a text table of option values and IDs in CommandInfo, which the double-click event
 * passes on. SetEditorValue then lights each node whose bit is set in the incoming number.
 * SetEnabled and UpdateInverter are overridden as no-ops, so this control never writes back to the
 * inverter.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities.Xml;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    public class LedBitFieldEditor : BaseFieldEditor, IXmlDeserializable
    {
        private delegate void SetValueDelegate(object value, bool setChanged);

        public LedBitFieldEditor()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        protected override void InitializeEditor(ViewEditor viewEditor)
        {
            TV_Options.CheckBoxes = false;
            TV_Options.MouseDoubleClick += TV_Options_MouseDoubleClick;

            var sb = new System.Text.StringBuilder();
            foreach (var option in ViewEditor.Options)
            {
                var optionText = option.Resources.GetTextByCurrentCulture();
                var optionToolTopText = option.Resources.GetLongTextByCurrentCulture();
                var setItemOption = Setting.Options.FindByID(option.ID);
                // Nodes start disabled with image 1 and are enabled only once a value arrives in
                // SetEditorValue.
                var treenode = new RadTreeNode
                    {
                        Text = optionText,
                        ToolTipText = optionToolTopText,
                        Tag = setItemOption,
                        ImageIndex = 1,
                        Enabled = false
                    };
                TV_Options.Nodes.Add(treenode);
                // Each line holds the option value left-aligned in a 5-character column, the ID
                // left-aligned in a 7-character column, then the node text.
                sb.AppendLine(string.Format("{0,-5} {1,-7} {2}", setItemOption.Value, setItemOption.ID, treenode.Text));
            }

            CommandInfo = Setting.ID + Environment.NewLine + Environment.NewLine + sb.ToString();
        }

        void TV_Options_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OnEditorDoubleClicked(new EditorEventArgs() { CommandDescription = CommandInfo });
        }

        public override void SetEnabled(bool enabled)
        { }

        public override void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                IsUpdating = true;
                HasChanged = setChanged;
                Value = Convert.ToUInt32(value);
                foreach (var node in TV_Options.Nodes)
                {
                    var option = (InverterSettingOption)node.Tag;
                    // Each option's value is a bit position: for a value of 5 (binary 101),
                    // options at positions 0 and 2 show their SignalType image while position 1
                    // keeps image 1.
                    var bit = (Value >> Convert.ToInt32(option.GetValue()) & 1) == 1;
                    node.ImageIndex = bit ? (int)((InverterSettingOption)node.Tag).SignalType : 1;
                    node.Enabled = true;
                }
                IsUpdating = false;
                this.BackColor = System.Drawing.Color.Transparent;
            }
            else
            {
                // A null value leaves the nodes as they were and marks the control red.
                this.BackColor = System.Drawing.Color.Red;
            }
        }

        public override void UpdateInverter()
        {
        }

        #region IXmlDeserializable Members

        public bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));
                return true;
            }
            return false;
        }

        #endregion
    }
}
