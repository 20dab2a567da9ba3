/*
 * Edits an unsigned 32-bit setting value as a set of bit flags, shown as one checkbox node per
 * option in a tree. Each node's Tag holds the matching setting option, and the option's value is
 * used as the bit index. SetEditorValue writes a whole value into the check states while
 * IsUpdating is set, so the checked-changed handler skips those programmatic changes. A user
 * toggle sets or clears one bit and marks the editor changed. UpdateInverter sends the value only
 * when it has changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    public class BitFieldEditor : BaseFieldEditor
    {
        private delegate void SetValueDelegate(object value, bool setChanged);

        public BitFieldEditor()
            : base()
        {
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
                           System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                           System.Windows.Forms.ControlStyles.DoubleBuffer, //IMPORTANT!!
                           true);
            this.UpdateStyles();

            // Every check toggle goes through this handler, including toggles made by
            // SetEditorValue, which is why that method raises IsUpdating first.
            TV_Options.NodeCheckedChanged += new RadTreeView.TreeViewEventHandler(TV_Options_NodeCheckedChanged);
        }

        protected override void InitializeEditor(ViewEditor viewEditor)
        {
            RadTreeNode node;
            
            foreach (var option in ViewEditor.Options)
            {
                node = new RadTreeNode();
                node.Text = option.Resources.GetTextByCurrentCulture();

                if(node.Text == string.Empty) node.Text = " ";

                // SetEditorValue and the checked handler both cast this Tag to
                // InverterSettingOption and read its value as a bit position.
                node.Tag = Setting.Options.FindByID(option.ID);      
                node.ShowCheckBox = true;                  
                TV_Options.Nodes.Add(node);
            }
        }

        public override void SetEnabled(bool enabled)
        {
            foreach (var node in TV_Options.Nodes)
            {
                node.Enabled = enabled;
            }
        }

        public override void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                // Assigning node.Checked below fires NodeCheckedChanged; the flag stops the
                // handler from marking a change or rewriting Value bit by bit.
                IsUpdating = true;

                this.HasChanged = setChanged;
                this.Value = Convert.ToUInt32(value);

                foreach (var node in TV_Options.Nodes)
                {
                    var option = (InverterSettingOption)node.Tag;
                    // With Value 10 (binary 1010), option value 3 gives (10 >> 3) & 1 = 1, so the
                    // node is checked; option value 2 gives (10 >> 2) & 1 = 0, so it is unchecked.
                    bool select = ((this.Value >> Convert.ToInt32(option.GetValue())) & 1) == 1;

                    node.Checked = (select);
                }

                IsUpdating = false;
            }
            else
            {
                // A null value leaves the check states as they are and only colours the control
                // red.
                this.BackColor = Color.Red;
            }
        }

        public override void UpdateInverter()
        {
            if (Inverter != null && HasChanged)
            {
                Inverter.UpdateSetting(Setting.ID, GetEditorValue());
            }
        }

        private void TV_Options_NodeCheckedChanged(object sender, RadTreeViewEventArgs e)
        {
            if (!IsUpdating)
            {
                HasChanged = true;

                InverterSettingOption option = (InverterSettingOption)e.Node.Tag;
                // Convert.ToByte throws if the option value is outside 0 to 255.
                byte b = Convert.ToByte(option.GetValue());

                if (e.Node.Checked)
                {
                    // For bit 3, 1 << 3 = 8, so Value |= 8 sets that bit, and the else branch
                    // clears it with Value &= ~8.
                    this.Value |= ((uint)(1 << b));
                }
                else
                {
                    this.Value &= ~((uint)(1 << b));
                }

                // Listeners are told only after Value already holds the new bit.
                OnEditorValueChanged(EventArgs.Empty);
            }
        }
    }
}
