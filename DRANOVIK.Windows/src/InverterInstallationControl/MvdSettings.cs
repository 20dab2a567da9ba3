/*
 * A wizard step that writes an over-voltage limit only when the installer chooses User Defined.
 * The two radio buttons' CheckedChanged handlers enable or disable the spin editor. UpdateSettings
 * clears this step's key and adds the spinner's value only in user-defined mode, so with Standard
 * the dictionary holds no limit entry. The next step is always a new FinalSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.Windows.InverterInstallationControl
{
    /// <summary>
    /// Wizard step for the MVD grid: the over-voltage limit stays at the inverter's standard value
    /// or is set by the installer; it always continues to FinalSettings.
    /// </summary>
    public class MvdSettings : BaseInstallationPanel
    {
        /// <summary>
        /// The same key is added by UpdateSettings and removed by ResetSettings.
        /// </summary>
        private const String OvLimitIdentifier = "VdeLvdMvd_OVLimit";

        public MvdSettings(BaseInstallationPanel lastPanel)
            : base(lastPanel)
        {
            this.InitializeComponent();
            this.Last = false;

            // Standard is checked by default, so the voltage editor starts disabled.
            this.EnableUserSettingControls(false);
        }

        public override BaseInstallationPanel GetNextControlPanel()
        {
            // A new FinalSettings is made on each call, taking this step as its lastPanel.
            return new FinalSettings(this);
        }

        public override InverterSettingValueDictionary UpdateSettings()
        {
            // Clearing the key first means an earlier user-defined limit is dropped when the
            // installer later picks Standard.
            this.ResetSettings();

            // With Standard checked nothing is added, so after the reset above no limit key is
            // present.
            if (this.RB_OvLimit_UserDefined.Checked)
            {
                InverterSetting ovl = new InverterSetting
                {
                    ID = OvLimitIdentifier
                };

                // The limit is the spinner's decimal value, limited by the editor to 253..264 V.
                InverterSettingValue val = new InverterSettingValue(ovl, this.SE_MaxVoltage.Value);
                // The value stays a decimal, for example 260 for 260 V, unlike the byte status
                // CeiSettings writes.
                this.Settings.Add(ovl.ID, val);
            }

            return this.Settings;
        }

        public override InverterSettingValueDictionary ResetSettings()
        {
            // Other keys in Settings are left untouched.
            this.Settings.Remove(OvLimitIdentifier);

            return this.Settings;
        }

        private void RB_OvLimit_Standard_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableUserSettingControls(false);
        }

        /// <summary>
        /// Enables the spinner so a limit can be picked; its value is only read later, by
        /// UpdateSettings.
        /// </summary>
        private void RB_OvLimit_UserDefined_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableUserSettingControls(true);
        }

        /// <summary>
        /// The over-voltage editor is only editable in user-defined mode, the only case that
        /// writes its value.
        /// </summary>
        private void EnableUserSettingControls(Boolean enable)
        {
            // Disabling keeps the spinner's Value, so switching back to User Defined shows the
            // last chosen limit rather than 264.
            this.SE_MaxVoltage.Enabled = enable;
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
            this.RB_OvLimit_Standard = new System.Windows.Forms.RadioButton();
            this.RB_OvLimit_UserDefined = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.SE_MaxVoltage = new Telerik.WinControls.UI.RadSpinEditor();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SE_MaxVoltage)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(26, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 19);
            this.label1.TabIndex = 5;
            this.label1.Text = "MVD Settings:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(205, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Please setup your over voltage limit";
            // 
            // RB_OvLimit_Standard
            // 
            this.RB_OvLimit_Standard.AutoSize = true;
            this.RB_OvLimit_Standard.Checked = true;
            this.RB_OvLimit_Standard.Location = new System.Drawing.Point(30, 45);
            this.RB_OvLimit_Standard.Name = "RB_OvLimit_Standard";
            this.RB_OvLimit_Standard.Size = new System.Drawing.Size(68, 17);
            this.RB_OvLimit_Standard.TabIndex = 13;
            this.RB_OvLimit_Standard.TabStop = true;
            this.RB_OvLimit_Standard.Text = "Standard";
            this.RB_OvLimit_Standard.UseVisualStyleBackColor = true;
            this.RB_OvLimit_Standard.CheckedChanged += new System.EventHandler(this.RB_OvLimit_Standard_CheckedChanged);
            // 
            // RB_OvLimit_UserDefined
            // 
            this.RB_OvLimit_UserDefined.AutoSize = true;
            this.RB_OvLimit_UserDefined.Location = new System.Drawing.Point(30, 68);
            this.RB_OvLimit_UserDefined.Name = "RB_OvLimit_UserDefined";
            this.RB_OvLimit_UserDefined.Size = new System.Drawing.Size(87, 17);
            this.RB_OvLimit_UserDefined.TabIndex = 14;
            this.RB_OvLimit_UserDefined.TabStop = true;
            this.RB_OvLimit_UserDefined.Text = "User Defined";
            this.RB_OvLimit_UserDefined.UseVisualStyleBackColor = true;
            this.RB_OvLimit_UserDefined.CheckedChanged += new System.EventHandler(this.RB_OvLimit_UserDefined_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(47, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Over Voltage:";
            // 
            // SE_MaxVoltage
            // 
            this.SE_MaxVoltage.Location = new System.Drawing.Point(169, 86);
            this.SE_MaxVoltage.Maximum = new decimal(new int[] { 264, 0, 0, 0 });
            this.SE_MaxVoltage.Minimum = new decimal(new int[] { 253, 0, 0, 0 });
            this.SE_MaxVoltage.Name = "SE_MaxVoltage";
            this.SE_MaxVoltage.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.SE_MaxVoltage.ShowBorder = true;
            this.SE_MaxVoltage.Size = new System.Drawing.Size(80, 22);
            this.SE_MaxVoltage.TabIndex = 15;
            this.SE_MaxVoltage.Value = new decimal(new int[] { 264, 0, 0, 0 });
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(255, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "V";
            // 
            // MvdSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SE_MaxVoltage);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.RB_OvLimit_UserDefined);
            this.Controls.Add(this.RB_OvLimit_Standard);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "MvdSettings";
            this.Size = new System.Drawing.Size(720, 344);
            ((System.ComponentModel.ISupportInitialize)(this.SE_MaxVoltage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton RB_OvLimit_Standard;
        private System.Windows.Forms.RadioButton RB_OvLimit_UserDefined;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Limited to 253..264 and starting at 264, the maximum.
        /// </summary>
        private Telerik.WinControls.UI.RadSpinEditor SE_MaxVoltage;
        private System.Windows.Forms.Label label4;
    }

}
