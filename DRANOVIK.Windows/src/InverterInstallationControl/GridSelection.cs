/*
 * Builds a wizard panel that lists the grid choices the inverter supports for its country-code
 * setting, stores the chosen value as that setting, and picks the next panel from it. The
 * constructor pairs each supported option with its matching view option to get a localized label,
 * and keeps the raw option value in the combo item's Tag. UpdateSettings and GetNextControlPanel
 * both read that Tag from the selected item, so both rely on the constructor having filled the
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;
using Telerik.WinControls.UI;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.Windows.InverterInstallationControl
{
	public class GridSelection : BaseInstallationPanel
	{
        private const String CountryCodeIdentifier = "SystemSetup_CountryCode";

		public GridSelection(BaseInstallationPanel lastPanel)
			: base(lastPanel)
		{
			this.InitializeComponent();
			this.Last = false;

            // The setting supplies the option values and the view tree supplies the display text;
            // both are looked up by the same identifier.
            InverterSetting setting = this.Inverter.Type.FindSupportedSetting(this.Inverter, CountryCodeIdentifier);
            ViewCollection views = this.Inverter.Type.GetViews(this.Inverter);
            ViewItem item = base.GetViewRecursive(views, CountryCodeIdentifier);

            // If an option has no view entry, or the item is not a ViewEditor, the code throws
            // inside the try and that option is left out, so the list may hold fewer entries than
            // setting.Options.
            foreach (InverterSettingOption value in setting.Options)
            {
                try
                {
                    ViewItemOption option = (item as ViewEditor).Options.FindByID(value.ID);

                    RadComboBoxItem dsiCB = new RadComboBoxItem(option.Resources.GetTextByCurrentCulture());
                    dsiCB.Tag = value.Value;
                    RadComboBoxItem irCB = dsiCB;

                    this.CB_Grids.Items.Add(irCB);
                }
                catch
                {
                }
            }

            // With sorting off, items keep the order in which setting.Options supplied them, and
            // index 0 preselects the first one.
            this.CB_Grids.Sorted = Telerik.WinControls.Enumerations.SortStyle.None;
            this.CB_Grids.SelectedIndex = 0;
		}

        public override BaseInstallationPanel GetNextControlPanel()
        {
            BaseInstallationPanel panel;
            // Only the predefined list is handled, and any other radio state throws
            // NotSupportedException; the custom-country button is hidden in InitializeComponent.
            if (this.RB_Grid_Predefined.Checked)
            {
                RadComboBoxItem cbItem = ((RadComboBoxItem)this.CB_Grids.SelectedItem);
                int selectedValue = Convert.ToInt32(cbItem.Tag);
                // The Tag value picks the follow-up panel: a Tag of 41 leads to CeiSettings, and
                // any unlisted value goes straight to FinalSettings. Each new panel gets this one
                // as its previous panel.
                switch (selectedValue)
                {
                    case 28: // MVD
                        panel = new MvdSettings(this);
                        break;
                    case 29: // LVD
                        panel = new LvdSettings(this);
                        break;
                    case 38:
                        panel = new LvdSettings(this);
                        break;
                    case 41:
                        panel = new CeiSettings(this);
                        break;
                    default:    // No Settings for this grid
                        panel = new FinalSettings(this);                                                                
                        break;
                }
            }
            else
            {
                throw new NotSupportedException();
            }

            return panel;
        }

        public override InverterSettingValueDictionary UpdateSettings()
        {
            // Clearing first lets repeated calls replace the earlier country-code entry instead of
            // adding it again under the same key.
            this.ResetSettings();

            InverterSetting gridSetting = new InverterSetting
            {
                ID = CountryCodeIdentifier
            };

            // The Tag is narrowed to a byte, so the option value must lie in 0–255 for
            // Convert.ToByte to succeed rather than throw OverflowException.
            Byte gridType = Convert.ToByte(((RadComboBoxItem)this.CB_Grids.SelectedItem).Tag);
            InverterSettingValue val = new InverterSettingValue(gridSetting, gridType);
            this.Settings.Add(gridSetting.ID, val);

            return this.Settings;
        }

        public override InverterSettingValueDictionary ResetSettings()
        {
            // Only the country-code key is removed; other keys in Settings are left as they are.
            this.Settings.Remove(CountryCodeIdentifier);

            return this.Settings;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.RB_Grid_Predefined = new System.Windows.Forms.RadioButton();
            this.RB_Grid_CustomCountry = new System.Windows.Forms.RadioButton();
            this.CB_Grids = new Telerik.WinControls.UI.RadComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.CB_Grids)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(26, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 19);
            this.label1.TabIndex = 5;
            this.label1.Text = "Grid Selection:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(165, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Please select the connected grid.";
            // 
            // RB_Grid_Predefined
            // 
            this.RB_Grid_Predefined.AutoSize = true;
            this.RB_Grid_Predefined.Checked = true;
            this.RB_Grid_Predefined.Location = new System.Drawing.Point(30, 48);
            this.RB_Grid_Predefined.Name = "RB_Grid_Predefined";
            this.RB_Grid_Predefined.Size = new System.Drawing.Size(14, 13);
            this.RB_Grid_Predefined.TabIndex = 13;
            this.RB_Grid_Predefined.TabStop = true;
            this.RB_Grid_Predefined.UseVisualStyleBackColor = true;
            // 
            // RB_Grid_CustomCountry
            // 
            this.RB_Grid_CustomCountry.AutoSize = true;
            this.RB_Grid_CustomCountry.Location = new System.Drawing.Point(30, 67);
            this.RB_Grid_CustomCountry.Name = "RB_Grid_CustomCountry";
            this.RB_Grid_CustomCountry.Size = new System.Drawing.Size(99, 17);
            this.RB_Grid_CustomCountry.TabIndex = 14;
            this.RB_Grid_CustomCountry.TabStop = true;
            this.RB_Grid_CustomCountry.Text = "Custom Country";
            this.RB_Grid_CustomCountry.UseVisualStyleBackColor = true;
            this.RB_Grid_CustomCountry.Visible = false;
            // 
            // CB_Grids
            // 
            this.CB_Grids.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CB_Grids.DropDownSizingMode = Telerik.WinControls.UI.SizingMode.UpDownAndRightBottom;
            this.CB_Grids.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.CB_Grids.Location = new System.Drawing.Point(50, 45);
            this.CB_Grids.Name = "CB_Grids";
            this.CB_Grids.RootElement.AccessibleName = null;
            this.CB_Grids.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.CB_Grids.RootElement.Text = null;
            this.CB_Grids.RootElement.ToolTipText = null;
            this.CB_Grids.Size = new System.Drawing.Size(275, 20);
            this.CB_Grids.TabIndex = 16;
            // 
            // GridSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CB_Grids);
            this.Controls.Add(this.RB_Grid_CustomCountry);
            this.Controls.Add(this.RB_Grid_Predefined);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "GridSelection";
            this.Size = new System.Drawing.Size(720, 344);
            ((System.ComponentModel.ISupportInitialize)(this.CB_Grids)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton RB_Grid_Predefined;
        private System.Windows.Forms.RadioButton RB_Grid_CustomCountry;
        private Telerik.WinControls.UI.RadComboBox CB_Grids;
	}
}
