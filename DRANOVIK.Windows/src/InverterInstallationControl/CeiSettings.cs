/*
 * A wizard step that turns a two-way radio choice into one byte setting for the inverter.
 * UpdateSettings first calls ResetSettings, which removes this step's key, then stores a single
 * value under that key in the inherited Settings dictionary. GetNextControlPanel hands this step
 * to a new FinalSettings as its previous panel.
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
    /// Wizard step for the CEI grid: the installer says whether the inverter's own power
    /// disconnection device protects the grid interface or an external protection does; it always
    /// continues to FinalSettings.
    /// </summary>
    public class CeiSettings : BaseInstallationPanel
    {
        /// <summary>
        /// UpdateSettings writes this key and ResetSettings removes it, so both must use the same
        /// string.
        /// </summary>
        private const String GetPddStatusIdentifier = "SysCtrlPrivate_GetPddStatus";

        public CeiSettings(BaseInstallationPanel lastPanel)
            : base(lastPanel)
        {
            this.InitializeComponent();
            this.Last = false;
        }

        public override BaseInstallationPanel GetNextControlPanel()
        {
            // A new FinalSettings is built on each call, with this step as its lastPanel.
            return new FinalSettings(this);
        }

        public override InverterSettingValueDictionary UpdateSettings()
        {
            // Replaces any earlier entry, so going back and forward never adds a duplicate key.
            this.ResetSettings();

            // Only the ID is set, and it becomes the dictionary key below.
            InverterSetting pdd = new InverterSetting
            {
                ID = GetPddStatusIdentifier
            };

            // The internal device keeps the inverter's standard disconnection; with an external
            // protection the internal one is switched off.
            PddStatus status = this.RB_Protection_External.Checked ? PddStatus.Off : PddStatus.Standard;
            // Internal checked (the default) gives Standard and byte 1; External checked gives Off
            // and byte 0.
            InverterSettingValue val = new InverterSettingValue(pdd, (Byte)status);
            this.Settings.Add(pdd.ID, val);

            return this.Settings;
        }

        public override InverterSettingValueDictionary ResetSettings()
        {
            // Only this step's key is removed; entries under any other key are left as they are.
            this.Settings.Remove(GetPddStatusIdentifier);

            return this.Settings;
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only
            // base.Dispose runs.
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
            this.RB_Protection_Internal = new System.Windows.Forms.RadioButton();
            this.RB_Protection_External = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(26, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(274, 19);
            this.label1.TabIndex = 5;
            this.label1.Text = "CEI Interface Protection Settings:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(290, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Please select the interface protection of your installation";
            // 
            // RB_Protection_Internal
            // 
            this.RB_Protection_Internal.AutoSize = true;
            this.RB_Protection_Internal.Checked = true;
            this.RB_Protection_Internal.Location = new System.Drawing.Point(30, 45);
            this.RB_Protection_Internal.Name = "RB_Protection_Internal";
            this.RB_Protection_Internal.Size = new System.Drawing.Size(117, 17);
            this.RB_Protection_Internal.TabIndex = 13;
            this.RB_Protection_Internal.TabStop = true;
            this.RB_Protection_Internal.Text = "Internal (inverter)";
            this.RB_Protection_Internal.UseVisualStyleBackColor = true;
            // 
            // RB_Protection_External
            // 
            this.RB_Protection_External.AutoSize = true;
            this.RB_Protection_External.Location = new System.Drawing.Point(30, 68);
            this.RB_Protection_External.Name = "RB_Protection_External";
            this.RB_Protection_External.Size = new System.Drawing.Size(63, 17);
            this.RB_Protection_External.TabIndex = 14;
            this.RB_Protection_External.TabStop = true;
            this.RB_Protection_External.Text = "External";
            this.RB_Protection_External.UseVisualStyleBackColor = true;
            // 
            // CeiSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RB_Protection_External);
            this.Controls.Add(this.RB_Protection_Internal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "CeiSettings";
            this.Size = new System.Drawing.Size(720, 344);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Both radio buttons share one parent, so checking one unchecks the other; Internal starts
        /// checked.
        /// </summary>
        private System.Windows.Forms.RadioButton RB_Protection_Internal;
        private System.Windows.Forms.RadioButton RB_Protection_External;

        /// <summary>
        /// The values written for the status setting, as in LvdSettings: Off 0, Standard 1.
        /// </summary>
        private enum PddStatus : int
        {
            Off = 0,
            Standard = 1,
        }
    }

}
