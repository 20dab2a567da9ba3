/*
 * Provides a wizard panel for the power disconnection device mode and, in user-defined mode, an
 * over-voltage limit, writing them into Settings. Three radio buttons choose the mode. Their
 * CheckedChanged handlers enable the voltage spin editor only for the user-defined mode.
 * UpdateSettings always clears both keys first, so the stored entries follow the current radio
 * choice. The next panel is always FinalSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.Windows.InverterInstallationControl
{
    public class LvdSettings : BaseInstallationPanel
    {
        private const String GetPddStatusIdentifier = "SysCtrlPrivate_GetPddStatus";
        private const String OvLimitIdentifier = "VdeLvdMvd_OVLimit";

        public LvdSettings(BaseInstallationPanel lastPanel)
            : base(lastPanel)
		{
			this.InitializeComponent();
			this.Last = false;

            // Standard starts checked in InitializeComponent, but its handler is attached after
            // Checked is set and does not run for that state, so the editor is disabled here.
            this.EnableUserSettingControls(false);            
		}

        public override BaseInstallationPanel GetNextControlPanel()
        {
            return new FinalSettings(this);
        }

        public override InverterSettingValueDictionary UpdateSettings()
        {
            this.ResetSettings();

            // All three buttons sit directly in this control and act as one group, so at most one
            // block runs; ResetSettings has already removed any earlier status value.
            if (this.RB_LvdPdd_Off.Checked)
            {
                InverterSetting pdd = new InverterSetting
                {
                    ID = GetPddStatusIdentifier
                };
                
                InverterSettingValue val = new InverterSettingValue(pdd, (Byte)PddStatus.Off);
                this.Settings.Add(pdd.ID, val);
            }

            if (this.RB_LvdPdd_Standard.Checked)
            {
                InverterSetting pdd = new InverterSetting
                {
                    ID = GetPddStatusIdentifier
                };

                InverterSettingValue val = new InverterSettingValue(pdd, (Byte)PddStatus.Standard);
                this.Settings.Add(pdd.ID, val);
            }

            if(this.RB_LvdPdd_UserDefined.Checked)
            {
                InverterSetting pdd = new InverterSetting
                {
                    ID = GetPddStatusIdentifier
                };

                InverterSettingValue val = new InverterSettingValue(pdd, (Byte)PddStatus.User);
                this.Settings.Add(pdd.ID, val);

                InverterSetting ovl = new InverterSetting
                {
                    ID = OvLimitIdentifier
                };

                // The limit is the spin editor's decimal value, held by the editor between 253 and
                // 264 with 264 as the default. It is written only in user-defined mode, so the
                // other modes leave it absent.
                val = new InverterSettingValue(ovl, this.SE_MaxVoltage.Value);
                this.Settings.Add(ovl.ID, val);
            }

            return this.Settings;
        }

        public override InverterSettingValueDictionary ResetSettings()
        {
            // Both keys are removed so that switching from user-defined to another mode drops the
            // earlier over-voltage limit.
            this.Settings.Remove(GetPddStatusIdentifier);
            this.Settings.Remove(OvLimitIdentifier);

            return this.Settings;
        }

        private void RB_LvdPdd_standard_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableUserSettingControls(false);            
        }

        private void RB_LvdPdd_Off_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableUserSettingControls(false);  
        }

        private void RB_LvdPdd_UserDefined_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableUserSettingControls(true);            
        }
        
        /// <summary>
        /// Only the spin editor is toggled; the "Over Voltage:" and "V" labels stay enabled.
        /// </summary>
        private void EnableUserSettingControls(Boolean enable)
        {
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
            this.RB_LvdPdd_Standard = new System.Windows.Forms.RadioButton();
            this.RB_LvdPdd_UserDefined = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.RB_LvdPdd_Off = new System.Windows.Forms.RadioButton();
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
            this.label1.Size = new System.Drawing.Size(338, 19);
            this.label1.TabIndex = 5;
            this.label1.Text = "LVD Power Disconnection Device Settings:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(158, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Please setup your PDD Settings";
            // 
            // RB_LvdPdd_Standard
            // 
            this.RB_LvdPdd_Standard.AutoSize = true;
            this.RB_LvdPdd_Standard.Checked = true;
            this.RB_LvdPdd_Standard.Location = new System.Drawing.Point(30, 45);
            this.RB_LvdPdd_Standard.Name = "RB_LvdPdd_Standard";
            this.RB_LvdPdd_Standard.Size = new System.Drawing.Size(68, 17);
            this.RB_LvdPdd_Standard.TabIndex = 13;
            this.RB_LvdPdd_Standard.TabStop = true;
            this.RB_LvdPdd_Standard.Tag = "1";
            this.RB_LvdPdd_Standard.Text = "Standard";
            this.RB_LvdPdd_Standard.UseVisualStyleBackColor = true;
            this.RB_LvdPdd_Standard.CheckedChanged += new System.EventHandler(this.RB_LvdPdd_standard_CheckedChanged);
            // 
            // RB_LvdPdd_UserDefined
            // 
            this.RB_LvdPdd_UserDefined.AutoSize = true;
            this.RB_LvdPdd_UserDefined.Location = new System.Drawing.Point(30, 91);
            this.RB_LvdPdd_UserDefined.Name = "RB_LvdPdd_UserDefined";
            this.RB_LvdPdd_UserDefined.Size = new System.Drawing.Size(87, 17);
            this.RB_LvdPdd_UserDefined.TabIndex = 14;
            this.RB_LvdPdd_UserDefined.TabStop = true;
            this.RB_LvdPdd_UserDefined.Tag = "3";
            this.RB_LvdPdd_UserDefined.Text = "User Defined";
            this.RB_LvdPdd_UserDefined.UseVisualStyleBackColor = true;
            this.RB_LvdPdd_UserDefined.CheckedChanged += new System.EventHandler(this.RB_LvdPdd_UserDefined_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(47, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Over Voltage:";
            // 
            // RB_LvdPdd_Off
            // 
            this.RB_LvdPdd_Off.AutoSize = true;
            this.RB_LvdPdd_Off.Location = new System.Drawing.Point(30, 68);
            this.RB_LvdPdd_Off.Name = "RB_LvdPdd_Off";
            this.RB_LvdPdd_Off.Size = new System.Drawing.Size(39, 17);
            this.RB_LvdPdd_Off.TabIndex = 15;
            this.RB_LvdPdd_Off.TabStop = true;
            this.RB_LvdPdd_Off.Tag = "2";
            this.RB_LvdPdd_Off.Text = "Off";
            this.RB_LvdPdd_Off.UseVisualStyleBackColor = true;
            this.RB_LvdPdd_Off.CheckedChanged += new System.EventHandler(this.RB_LvdPdd_Off_CheckedChanged);
            // 
            // SE_MaxVoltage
            // 
            this.SE_MaxVoltage.Location = new System.Drawing.Point(169, 109);
            this.SE_MaxVoltage.Maximum = new decimal(new int[] { 264, 0, 0, 0 });
            this.SE_MaxVoltage.Minimum = new decimal(new int[] { 253, 0, 0, 0 });
            this.SE_MaxVoltage.Name = "SE_MaxVoltage";
            this.SE_MaxVoltage.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.SE_MaxVoltage.ShowBorder = true;
            this.SE_MaxVoltage.Size = new System.Drawing.Size(80, 22);
            this.SE_MaxVoltage.TabIndex = 16;
            this.SE_MaxVoltage.Value = new decimal(new int[] { 264, 0, 0, 0 });
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(255, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "V";
            // 
            // LvdSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SE_MaxVoltage);
            this.Controls.Add(this.RB_LvdPdd_Off);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.RB_LvdPdd_UserDefined);
            this.Controls.Add(this.RB_LvdPdd_Standard);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "LvdSettings";
            this.Size = new System.Drawing.Size(720, 344);
            ((System.ComponentModel.ISupportInitialize)(this.SE_MaxVoltage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton RB_LvdPdd_Standard;
        private System.Windows.Forms.RadioButton RB_LvdPdd_UserDefined;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton RB_LvdPdd_Off;
        private Telerik.WinControls.UI.RadSpinEditor SE_MaxVoltage;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// UpdateSettings casts these to byte for the status entry; for example, the Off button
        /// stores 0 and User Defined stores 2.
        /// </summary>
        private enum PddStatus : int
        {
            Off = 0,
            Standard = 1,
            User = 2,
        }
    }

}
