/*
 * Builds the last panel of an inverter installation sequence. It fills controls for PV string
 * configuration, fixed Pmax/Smax limits, power balancing and date/time formats from the inverter
 * type's properties and view definitions. It then turns the user's choices into entries in the
 * inherited Settings dictionary. The constructor marks the panel Last, fetches the views once and
 * runs the initializers. UpdateSettings first calls ResetSettings to drop this panel's six keys,
 * then re-adds only those whose controls yield a value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Core;

namespace DRANOVIK.Windows.InverterInstallationControl
{
    public class FinalSettings : BaseInstallationPanel
    {
        #region Constants
        /// <summary>
        /// These six identifiers are both the dictionary keys written by UpdateSettings and the IDs
        /// used to look up setting definitions and view items. ResetSettings removes exactly these
        /// six, so any new key must also be added there.
        /// </summary>
        private const string PvStringConfigurationIdentifier = "DisplaySetup_PvStringConfiguration";
        private const string PowerLimitPMaxIdentifier = "VdeLvdMvd_PowerLimitPMax";
        private const string PowerLimitSMaxIdentifier = "VdeLvdMvd_PowerLimitSMax";
        private const string ActivatePowerBalancingTimeoutIdentifier = "SystemSetup_ActivatePowerBalancingTimeout";
        private const string DateFormatIdentifier = "DisplaySetup_DateFormat";
        private const string TimeFormatIdentifier = "DisplaySetup_DayFormat";
        #endregion
        
        #region Construction/Disposal
        public FinalSettings(BaseInstallationPanel lastPanel) : base(lastPanel)
        {
            InitializeComponent();
            this.Last = true;

            // The view collection is read once here and passed down; only the date/time
            // initializer uses it, to find display text for each format option.
            ViewCollection viewElements = this.Inverter.Type.GetViews(this.Inverter);
            this.InitializeControls(viewElements);
        }

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose call (disposing true);
        /// the base class then releases everything else.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Designer layout with two columns split by 1-pixel divider panels: MPPT setup and power
        /// limits on the left, power balancing and date/time format on the right. Both spin editors
        /// step in increments of 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.L_MPPTSetup = new System.Windows.Forms.Label();
            this.L_MPPTSetup_Description = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.L_MPPTSetup_Configuration = new System.Windows.Forms.Label();
            this.L_LockedPowerLimit_SMax_Unit = new System.Windows.Forms.Label();
            this.L_LockedPowerLimit_PMax_Unit = new System.Windows.Forms.Label();
            this.NRE_LockedPowerLimit_SMax = new Telerik.WinControls.UI.RadSpinEditor();
            this.L_LockedPowerLimit_SMax = new System.Windows.Forms.Label();
            this.NRE_LockedPowerLimit_PMax = new Telerik.WinControls.UI.RadSpinEditor();
            this.L_LockedPowerLimit_PMax = new System.Windows.Forms.Label();
            this.L_LockedPowerLimit_Description = new System.Windows.Forms.Label();
            this.L_LockedPowerLimit = new System.Windows.Forms.Label();
            this.L_PowerBalancing_Active = new System.Windows.Forms.Label();
            this.L_PowerBalancing_Description = new System.Windows.Forms.Label();
            this.L_PowerBalancing = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ChB_PowerBalancing = new Telerik.WinControls.UI.RadCheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.L_DateTimeFormat_Description = new System.Windows.Forms.Label();
            this.L_DateTimeFormat = new System.Windows.Forms.Label();
            this.L_DateTimeFormat_DateFormat = new System.Windows.Forms.Label();
            this.L_DateTimeFormat_TimeFormat = new System.Windows.Forms.Label();
            this.CB_DateTimeFormat_DateFormat = new Telerik.WinControls.UI.RadComboBox();
            this.CB_DateTimeFormat_TimeFormat = new Telerik.WinControls.UI.RadComboBox();
            this.CB_MPPTSetup = new Telerik.WinControls.UI.RadComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.NRE_LockedPowerLimit_SMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NRE_LockedPowerLimit_PMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChB_PowerBalancing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_DateTimeFormat_DateFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_DateTimeFormat_TimeFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_MPPTSetup)).BeginInit();
            this.SuspendLayout();
            // 
            // L_MPPTSetup
            // 
            this.L_MPPTSetup.AutoSize = true;
            this.L_MPPTSetup.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_MPPTSetup.Location = new System.Drawing.Point(26, 10);
            this.L_MPPTSetup.Name = "L_MPPTSetup";
            this.L_MPPTSetup.Size = new System.Drawing.Size(109, 19);
            this.L_MPPTSetup.TabIndex = 5;
            this.L_MPPTSetup.Text = "MPPT Setup:";
            // 
            // L_MPPTSetup_Description
            // 
            this.L_MPPTSetup_Description.AutoSize = true;
            this.L_MPPTSetup_Description.Location = new System.Drawing.Point(27, 29);
            this.L_MPPTSetup_Description.Name = "L_MPPTSetup_Description";
            this.L_MPPTSetup_Description.Size = new System.Drawing.Size(264, 26);
            this.L_MPPTSetup_Description.TabIndex = 6;
            this.L_MPPTSetup_Description.Text = "If you have a multiple MPPT inverter please setup your\r\nMPPT configuration.";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel2.Location = new System.Drawing.Point(20, 172);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(330, 1);
            this.panel2.TabIndex = 17;
            // 
            // L_MPPTSetup_Configuration
            // 
            this.L_MPPTSetup_Configuration.AutoSize = true;
            this.L_MPPTSetup_Configuration.Location = new System.Drawing.Point(27, 74);
            this.L_MPPTSetup_Configuration.Name = "L_MPPTSetup_Configuration";
            this.L_MPPTSetup_Configuration.Size = new System.Drawing.Size(69, 13);
            this.L_MPPTSetup_Configuration.TabIndex = 18;
            this.L_MPPTSetup_Configuration.Text = "Configuration";
            // 
            // L_LockedPowerLimit_SMax_Unit
            // 
            this.L_LockedPowerLimit_SMax_Unit.AutoSize = true;
            this.L_LockedPowerLimit_SMax_Unit.Location = new System.Drawing.Point(257, 273);
            this.L_LockedPowerLimit_SMax_Unit.Name = "L_LockedPowerLimit_SMax_Unit";
            this.L_LockedPowerLimit_SMax_Unit.Size = new System.Drawing.Size(21, 13);
            this.L_LockedPowerLimit_SMax_Unit.TabIndex = 30;
            this.L_LockedPowerLimit_SMax_Unit.Text = "VA";
            // 
            // L_LockedPowerLimit_PMax_Unit
            // 
            this.L_LockedPowerLimit_PMax_Unit.AutoSize = true;
            this.L_LockedPowerLimit_PMax_Unit.Location = new System.Drawing.Point(257, 249);
            this.L_LockedPowerLimit_PMax_Unit.Name = "L_LockedPowerLimit_PMax_Unit";
            this.L_LockedPowerLimit_PMax_Unit.Size = new System.Drawing.Size(18, 13);
            this.L_LockedPowerLimit_PMax_Unit.TabIndex = 29;
            this.L_LockedPowerLimit_PMax_Unit.Text = "W";
            // 
            // NRE_LockedPowerLimit_SMax
            // 
            this.NRE_LockedPowerLimit_SMax.BackColor = System.Drawing.Color.White;
            this.NRE_LockedPowerLimit_SMax.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NRE_LockedPowerLimit_SMax.Location = new System.Drawing.Point(151, 270);
            this.NRE_LockedPowerLimit_SMax.Name = "NRE_LockedPowerLimit_SMax";
            this.NRE_LockedPowerLimit_SMax.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.NRE_LockedPowerLimit_SMax.ShowBorder = true;
            this.NRE_LockedPowerLimit_SMax.Size = new System.Drawing.Size(100, 22);
            this.NRE_LockedPowerLimit_SMax.TabIndex = 27;
            this.NRE_LockedPowerLimit_SMax.Text = "radSpinEditor3";
            this.NRE_LockedPowerLimit_SMax.ThousandsSeparator = true;
            // 
            // L_LockedPowerLimit_SMax
            // 
            this.L_LockedPowerLimit_SMax.AutoSize = true;
            this.L_LockedPowerLimit_SMax.Location = new System.Drawing.Point(27, 273);
            this.L_LockedPowerLimit_SMax.Name = "L_LockedPowerLimit_SMax";
            this.L_LockedPowerLimit_SMax.Size = new System.Drawing.Size(33, 13);
            this.L_LockedPowerLimit_SMax.TabIndex = 28;
            this.L_LockedPowerLimit_SMax.Text = "Smax";
            // 
            // NRE_LockedPowerLimit_PMax
            // 
            this.NRE_LockedPowerLimit_PMax.BackColor = System.Drawing.Color.White;
            this.NRE_LockedPowerLimit_PMax.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NRE_LockedPowerLimit_PMax.Location = new System.Drawing.Point(151, 244);
            this.NRE_LockedPowerLimit_PMax.Name = "NRE_LockedPowerLimit_PMax";
            this.NRE_LockedPowerLimit_PMax.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.NRE_LockedPowerLimit_PMax.ShowBorder = true;
            this.NRE_LockedPowerLimit_PMax.Size = new System.Drawing.Size(100, 22);
            this.NRE_LockedPowerLimit_PMax.TabIndex = 26;
            this.NRE_LockedPowerLimit_PMax.Text = "radSpinEditor4";
            this.NRE_LockedPowerLimit_PMax.ThousandsSeparator = true;
            // 
            // L_LockedPowerLimit_PMax
            // 
            this.L_LockedPowerLimit_PMax.AutoSize = true;
            this.L_LockedPowerLimit_PMax.Location = new System.Drawing.Point(27, 249);
            this.L_LockedPowerLimit_PMax.Name = "L_LockedPowerLimit_PMax";
            this.L_LockedPowerLimit_PMax.Size = new System.Drawing.Size(33, 13);
            this.L_LockedPowerLimit_PMax.TabIndex = 25;
            this.L_LockedPowerLimit_PMax.Text = "Pmax";
            // 
            // L_LockedPowerLimit_Description
            // 
            this.L_LockedPowerLimit_Description.AutoSize = true;
            this.L_LockedPowerLimit_Description.Location = new System.Drawing.Point(27, 204);
            this.L_LockedPowerLimit_Description.Name = "L_LockedPowerLimit_Description";
            this.L_LockedPowerLimit_Description.Size = new System.Drawing.Size(304, 26);
            this.L_LockedPowerLimit_Description.TabIndex = 24;
            this.L_LockedPowerLimit_Description.Text = "If you are required to limit the inverter to a fixed maximum power\r\nplease adjust " +
                "the values.";
            // 
            // L_LockedPowerLimit
            // 
            this.L_LockedPowerLimit.AutoSize = true;
            this.L_LockedPowerLimit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_LockedPowerLimit.Location = new System.Drawing.Point(26, 185);
            this.L_LockedPowerLimit.Name = "L_LockedPowerLimit";
            this.L_LockedPowerLimit.Size = new System.Drawing.Size(166, 19);
            this.L_LockedPowerLimit.TabIndex = 23;
            this.L_LockedPowerLimit.Text = "Locked Power Limit:";
            // 
            // L_PowerBalancing_Active
            // 
            this.L_PowerBalancing_Active.AutoSize = true;
            this.L_PowerBalancing_Active.Location = new System.Drawing.Point(398, 74);
            this.L_PowerBalancing_Active.Name = "L_PowerBalancing_Active";
            this.L_PowerBalancing_Active.Size = new System.Drawing.Size(37, 13);
            this.L_PowerBalancing_Active.TabIndex = 33;
            this.L_PowerBalancing_Active.Text = "Active";
            // 
            // L_PowerBalancing_Description
            // 
            this.L_PowerBalancing_Description.AutoSize = true;
            this.L_PowerBalancing_Description.Location = new System.Drawing.Point(398, 29);
            this.L_PowerBalancing_Description.Name = "L_PowerBalancing_Description";
            this.L_PowerBalancing_Description.Size = new System.Drawing.Size(310, 26);
            this.L_PowerBalancing_Description.TabIndex = 32;
            this.L_PowerBalancing_Description.Text = "If you have a single phase inverter and need power balancing\r\nby an external devic" +
                "e (SOLIVIA Gateway) please set this setting.";
            // 
            // L_PowerBalancing
            // 
            this.L_PowerBalancing.AutoSize = true;
            this.L_PowerBalancing.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_PowerBalancing.Location = new System.Drawing.Point(397, 10);
            this.L_PowerBalancing.Name = "L_PowerBalancing";
            this.L_PowerBalancing.Size = new System.Drawing.Size(145, 19);
            this.L_PowerBalancing.TabIndex = 31;
            this.L_PowerBalancing.Text = "Power Balancing:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel1.Location = new System.Drawing.Point(360, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 142);
            this.panel1.TabIndex = 18;
            // 
            // ChB_PowerBalancing
            // 
            this.ChB_PowerBalancing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(5)))), ((int)(((byte)(5)))));
            this.ChB_PowerBalancing.Location = new System.Drawing.Point(522, 74);
            this.ChB_PowerBalancing.Name = "ChB_PowerBalancing";
            this.ChB_PowerBalancing.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(5)))), ((int)(((byte)(5)))));
            this.ChB_PowerBalancing.Size = new System.Drawing.Size(17, 17);
            this.ChB_PowerBalancing.TabIndex = 35;
            this.ChB_PowerBalancing.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel3.Location = new System.Drawing.Point(370, 172);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(330, 1);
            this.panel3.TabIndex = 18;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.panel4.Location = new System.Drawing.Point(360, 182);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1, 142);
            this.panel4.TabIndex = 19;
            // 
            // L_DateTimeFormat_Description
            // 
            this.L_DateTimeFormat_Description.AutoSize = true;
            this.L_DateTimeFormat_Description.Location = new System.Drawing.Point(398, 204);
            this.L_DateTimeFormat_Description.Name = "L_DateTimeFormat_Description";
            this.L_DateTimeFormat_Description.Size = new System.Drawing.Size(240, 26);
            this.L_DateTimeFormat_Description.TabIndex = 37;
            this.L_DateTimeFormat_Description.Text = "Please select the date and time format to be used\r\nat your solar inverter.";
            // 
            // L_DateTimeFormat
            // 
            this.L_DateTimeFormat.AutoSize = true;
            this.L_DateTimeFormat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.L_DateTimeFormat.Location = new System.Drawing.Point(397, 185);
            this.L_DateTimeFormat.Name = "L_DateTimeFormat";
            this.L_DateTimeFormat.Size = new System.Drawing.Size(182, 19);
            this.L_DateTimeFormat.TabIndex = 36;
            this.L_DateTimeFormat.Text = "Date and Time Format:";
            // 
            // L_DateTimeFormat_DateFormat
            // 
            this.L_DateTimeFormat_DateFormat.AutoSize = true;
            this.L_DateTimeFormat_DateFormat.Location = new System.Drawing.Point(398, 249);
            this.L_DateTimeFormat_DateFormat.Name = "L_DateTimeFormat_DateFormat";
            this.L_DateTimeFormat_DateFormat.Size = new System.Drawing.Size(65, 13);
            this.L_DateTimeFormat_DateFormat.TabIndex = 38;
            this.L_DateTimeFormat_DateFormat.Text = "Date Format";
            // 
            // L_DateTimeFormat_TimeFormat
            // 
            this.L_DateTimeFormat_TimeFormat.AutoSize = true;
            this.L_DateTimeFormat_TimeFormat.Location = new System.Drawing.Point(398, 273);
            this.L_DateTimeFormat_TimeFormat.Name = "L_DateTimeFormat_TimeFormat";
            this.L_DateTimeFormat_TimeFormat.Size = new System.Drawing.Size(65, 13);
            this.L_DateTimeFormat_TimeFormat.TabIndex = 39;
            this.L_DateTimeFormat_TimeFormat.Text = "Time Format";
            // 
            // CB_DateTimeFormat_DateFormat
            // 
            this.CB_DateTimeFormat_DateFormat.Location = new System.Drawing.Point(522, 244);
            this.CB_DateTimeFormat_DateFormat.Name = "CB_DateTimeFormat_DateFormat";
            this.CB_DateTimeFormat_DateFormat.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.CB_DateTimeFormat_DateFormat.Size = new System.Drawing.Size(106, 20);
            this.CB_DateTimeFormat_DateFormat.TabIndex = 40;
            // 
            // CB_DateTimeFormat_TimeFormat
            // 
            this.CB_DateTimeFormat_TimeFormat.Location = new System.Drawing.Point(522, 270);
            this.CB_DateTimeFormat_TimeFormat.Name = "CB_DateTimeFormat_TimeFormat";
            this.CB_DateTimeFormat_TimeFormat.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.CB_DateTimeFormat_TimeFormat.Size = new System.Drawing.Size(106, 20);
            this.CB_DateTimeFormat_TimeFormat.TabIndex = 41;
            // 
            // CB_MPPTSetup
            // 
            this.CB_MPPTSetup.Location = new System.Drawing.Point(145, 71);
            this.CB_MPPTSetup.Name = "CB_MPPTSetup";
            this.CB_MPPTSetup.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.CB_MPPTSetup.Size = new System.Drawing.Size(106, 20);
            this.CB_MPPTSetup.TabIndex = 42;
            this.CB_MPPTSetup.Text = "radComboBox3";
            // 
            // FinalSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CB_MPPTSetup);
            this.Controls.Add(this.CB_DateTimeFormat_TimeFormat);
            this.Controls.Add(this.CB_DateTimeFormat_DateFormat);
            this.Controls.Add(this.L_DateTimeFormat_TimeFormat);
            this.Controls.Add(this.L_DateTimeFormat_DateFormat);
            this.Controls.Add(this.L_DateTimeFormat_Description);
            this.Controls.Add(this.L_DateTimeFormat);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.ChB_PowerBalancing);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.L_PowerBalancing_Active);
            this.Controls.Add(this.L_PowerBalancing_Description);
            this.Controls.Add(this.L_PowerBalancing);
            this.Controls.Add(this.L_LockedPowerLimit_SMax_Unit);
            this.Controls.Add(this.L_LockedPowerLimit_PMax_Unit);
            this.Controls.Add(this.NRE_LockedPowerLimit_SMax);
            this.Controls.Add(this.L_LockedPowerLimit_SMax);
            this.Controls.Add(this.NRE_LockedPowerLimit_PMax);
            this.Controls.Add(this.L_LockedPowerLimit_PMax);
            this.Controls.Add(this.L_LockedPowerLimit_Description);
            this.Controls.Add(this.L_LockedPowerLimit);
            this.Controls.Add(this.L_MPPTSetup_Configuration);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.L_MPPTSetup_Description);
            this.Controls.Add(this.L_MPPTSetup);
            this.Name = "FinalSettings";
            this.Size = new System.Drawing.Size(720, 344);
            ((System.ComponentModel.ISupportInitialize)(this.NRE_LockedPowerLimit_SMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NRE_LockedPowerLimit_PMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChB_PowerBalancing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_DateTimeFormat_DateFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_DateTimeFormat_TimeFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CB_MPPTSetup)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label L_MPPTSetup;
        private System.Windows.Forms.Label L_MPPTSetup_Description;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label L_MPPTSetup_Configuration;
        private System.Windows.Forms.Label L_LockedPowerLimit_SMax_Unit;
        private System.Windows.Forms.Label L_LockedPowerLimit_PMax_Unit;
        /// <summary>
        /// Spin editors whose Maximum and Value come from the matching power entry in
        /// InitializePMaxSMaxControls. UpdateSettings reads them back as Int16.
        /// </summary>
        private Telerik.WinControls.UI.RadSpinEditor NRE_LockedPowerLimit_SMax;
        private System.Windows.Forms.Label L_LockedPowerLimit_SMax;
        private Telerik.WinControls.UI.RadSpinEditor NRE_LockedPowerLimit_PMax;
        private System.Windows.Forms.Label L_LockedPowerLimit_PMax;
        private System.Windows.Forms.Label L_LockedPowerLimit_Description;
        private System.Windows.Forms.Label L_LockedPowerLimit;
        private System.Windows.Forms.Label L_PowerBalancing_Active;
        private System.Windows.Forms.Label L_PowerBalancing_Description;
        private System.Windows.Forms.Label L_PowerBalancing;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadCheckBox ChB_PowerBalancing;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label L_DateTimeFormat_Description;
        private System.Windows.Forms.Label L_DateTimeFormat;
        private System.Windows.Forms.Label L_DateTimeFormat_DateFormat;
        private System.Windows.Forms.Label L_DateTimeFormat_TimeFormat;
        private Telerik.WinControls.UI.RadComboBox CB_DateTimeFormat_DateFormat;
        private Telerik.WinControls.UI.RadComboBox CB_DateTimeFormat_TimeFormat;
        /// <summary>
        /// Each item carries its configuration code in Tag, and UpdateSettings stores that Tag
        /// unchanged as the setting value.
        /// </summary>
        private Telerik.WinControls.UI.RadComboBox CB_MPPTSetup;

        #region Methods
        /// <summary>
        /// Calling ResetSettings first means repeated calls replace this panel's entries instead of
        /// piling up duplicates. Entries written by other panels in the shared dictionary are left
        /// alone.
        /// </summary>
        public override InverterSettingValueDictionary UpdateSettings()
        {
            ResetSettings();

            Telerik.WinControls.UI.RadComboBoxItem configurationItem = this.CB_MPPTSetup.SelectedItem as Telerik.WinControls.UI.RadComboBoxItem;
            // With no selected item (for example an MPPT count outside 1–3 leaves the list empty),
            // no PV string configuration entry is written at all.
            if (configurationItem != null)
            {
                InverterSetting setting = new InverterSetting { ID = PvStringConfigurationIdentifier };
                InverterSettingValue value = new InverterSettingValue(setting, configurationItem.Tag);
                this.Settings.Add(setting.ID, value);
            }

            // Power limits
            {
                InverterSetting setting = new InverterSetting { ID = PowerLimitPMaxIdentifier };
                // Convert.ToInt16 rounds the decimal spin value to the nearest integer, with
                // halves going to even. It throws OverflowException above 32767, so a Pmax of
                // 40000 would fail here.
                InverterSettingValue value = new InverterSettingValue(setting, Convert.ToInt16(this.NRE_LockedPowerLimit_PMax.Value));
                this.Settings.Add(setting.ID, value);
            }

            {
                InverterSetting setting = new InverterSetting { ID = PowerLimitSMaxIdentifier };
                InverterSettingValue value = new InverterSettingValue(setting, Convert.ToInt16(this.NRE_LockedPowerLimit_SMax.Value));
                this.Settings.Add(setting.ID, value);
            }

            // Power balancing state.
            InverterProperties properties = this.Inverter.Type.GetInverterProperties();
            // Only single-phase inverters get the power balancing entry, matching the enable rule
            // in InitializePowerBalancingControls. For other phase counts the key stays absent
            // after the reset.
            if (properties.NumberOfPhases == 1)
            {
                InverterSetting setting = new InverterSetting { ID = ActivatePowerBalancingTimeoutIdentifier };
                InverterSettingValue value = new InverterSettingValue(setting, this.ChB_PowerBalancing.Checked);
                this.Settings.Add(setting.ID, value);
            }

            {
                // Date format
                Telerik.WinControls.UI.RadComboBoxItem comboBoxItem = this.CB_DateTimeFormat_DateFormat.SelectedItem as Telerik.WinControls.UI.RadComboBoxItem;
                if (comboBoxItem != null)
                {
                    InverterSetting setting = new InverterSetting { ID = DateFormatIdentifier };
                    // The Tag holds the option Value copied from the inverter setting, narrowed to
                    // a byte here.
                    InverterSettingValue value = new InverterSettingValue(setting, Convert.ToByte(comboBoxItem.Tag));
                    this.Settings.Add(setting.ID, value);
                }
            }

            {
                // Time format
                Telerik.WinControls.UI.RadComboBoxItem comboBoxItem = this.CB_DateTimeFormat_TimeFormat.SelectedItem as Telerik.WinControls.UI.RadComboBoxItem;
                if (comboBoxItem != null)
                {
                    InverterSetting setting = new InverterSetting { ID = TimeFormatIdentifier };
                    InverterSettingValue value = new InverterSettingValue(setting, Convert.ToByte(comboBoxItem.Tag));
                    this.Settings.Add(setting.ID, value);
                }
            }

            return this.Settings;
        }

        /// <summary>
        /// Removes only this panel's keys and returns the same dictionary instance, not a copy.
        /// </summary>
        public override InverterSettingValueDictionary ResetSettings()
        {
            this.Settings.Remove(PvStringConfigurationIdentifier);
            this.Settings.Remove(PowerLimitPMaxIdentifier);
            this.Settings.Remove(PowerLimitSMaxIdentifier);
            this.Settings.Remove(ActivatePowerBalancingTimeoutIdentifier);
            this.Settings.Remove(DateFormatIdentifier);
            this.Settings.Remove(TimeFormatIdentifier);
            return this.Settings;
        }

        /// <summary>
        /// Each initializer fetches the inverter properties or settings on its own, so these calls
        /// do not depend on one another's results.
        /// </summary>
        private void InitializeControls(ViewCollection viewElements)
        {
            InitializePMaxSMaxControls();
            InitializePowerBalancingControls();
            InitializePvSetupControls();
            InitializeTimeDateControls(viewElements);
        }


        /// <summary>
        /// Initializes the controls which are responsible for the setup configuration of the PV strings.
        /// </summary>
        private void InitializePvSetupControls()
        {
            InverterProperties inverterProperties = this.Inverter.Type.GetInverterProperties();
            int numberOfMppts = inverterProperties.NumberOfMppt;

            // Clearing first keeps the list from growing if this method runs more than once.
            CB_MPPTSetup.Items.Clear();

            // Different inverters can have different numbers of MPPTs.  That means, by
            // extension, that they will also have different configuration options.
            switch (numberOfMppts)
            {
                // Each case offers a fixed set of layouts for that MPPT count, with a numeric code
                // in Tag. Any other count adds nothing, leaving the list empty and unselected.
                case 1:
                    CB_MPPTSetup.Items.Add(new Telerik.WinControls.UI.RadComboBoxItem("PV1") { Tag = 1 });
                    break;
                case 2:
                    CB_MPPTSetup.Items.Add(new Telerik.WinControls.UI.RadComboBoxItem("PV1 | PV2") { Tag = 3 });
                    CB_MPPTSetup.Items.Add(new Telerik.WinControls.UI.RadComboBoxItem("PV1 (2)") { Tag = 8 });
                    break;
                case 3:
                    CB_MPPTSetup.Items.Add(new Telerik.WinControls.UI.RadComboBoxItem("PV1 | PV2 | PV3") { Tag = 7 });
                    CB_MPPTSetup.Items.Add(new Telerik.WinControls.UI.RadComboBoxItem("PV1 (2) | PV3") { Tag = 12 });
                    break;
            }

            // The first option becomes the default, so UpdateSettings has a value without any user
            // action.
            if (this.CB_MPPTSetup.Items.Count > 0)
            {
                this.CB_MPPTSetup.SelectedIndex = 0;
            }
        }

        private void InitializePMaxSMaxControls()
        {
            InverterProperties properties = this.Inverter.Type.GetInverterProperties();
            // Every entry is checked, so if several share the inverter's variant the last one
            // wins. If none match, both editors keep their designer defaults.
            foreach (InverterPower power in properties.Power)
            {
                if (this.Inverter.Identification.Variant == power.Variant)
                {
                    // Maximum is assigned before Value so the new value already lies within the
                    // editor's range when it is set.
                    this.NRE_LockedPowerLimit_PMax.Maximum = power.PMax;
                    this.NRE_LockedPowerLimit_PMax.Value = power.PMax;

                    this.NRE_LockedPowerLimit_SMax.Maximum = power.SMax;
                    this.NRE_LockedPowerLimit_SMax.Value = power.SMax;
                }
            }
        }

        private void InitializePowerBalancingControls()
        {
            InverterProperties properties = this.Inverter.Type.GetInverterProperties();
            // The chained assignment gives the heading label and the checkbox the same enabled
            // state. The description and "Active" labels stay enabled.
            this.L_PowerBalancing.Enabled  = this.ChB_PowerBalancing.Enabled = properties.NumberOfPhases == 1;
        }

        private void InitializeTimeDateControls(ViewCollection viewElements)
        {
            // The supported setting supplies the option values, while the view item supplies each
            // option's localized text. The two are matched by option ID.
            InverterSetting dateFormatSetting = this.Inverter.Type.FindSupportedSetting(this.Inverter, FinalSettings.DateFormatIdentifier);
            ViewItem dateFormatViewItem = GetViewRecursive(viewElements, FinalSettings.DateFormatIdentifier);

            this.CB_DateTimeFormat_DateFormat.Items.Clear();
            foreach (InverterSettingOption dateFormatOption in dateFormatSetting.Options)
            {
                // If the view item is missing, is not a ViewEditor, or lacks an option with this
                // ID, the resulting exception is swallowed and that option is just left out. The
                // list can therefore end up shorter than the setting's options, or empty.
                try
                {
                    ViewItemOption viewItemOption = (dateFormatViewItem as ViewEditor).Options.FindByID(dateFormatOption.ID);
                    var comboBoxItem = new Telerik.WinControls.UI.RadComboBoxItem(viewItemOption.Resources.GetTextByCurrentCulture()) { Tag = dateFormatOption.Value };
                    this.CB_DateTimeFormat_DateFormat.Items.Add(comboBoxItem);
                }
                catch
                {
                }
            }

            // An empty list keeps no selection, and UpdateSettings then writes no date format
            // entry.
            if (this.CB_DateTimeFormat_DateFormat.Items.Count > 0)
            {
                this.CB_DateTimeFormat_DateFormat.SelectedIndex = 0;
            }

            {
                // Same steps for the time format, keyed by TimeFormatIdentifier. An option without
                // a matching view entry is skipped, and an empty list leaves the time format entry
                // out of the settings.
                InverterSetting timeFormatSetting = this.Inverter.Type.FindSupportedSetting(this.Inverter, FinalSettings.TimeFormatIdentifier);
                ViewItem timeFormatViewItem = GetViewRecursive(viewElements, FinalSettings.TimeFormatIdentifier);

                this.CB_DateTimeFormat_TimeFormat.Items.Clear();
                foreach (InverterSettingOption timeFormatOption in timeFormatSetting.Options)
                {
                    try
                    {
                        ViewItemOption viewItemOption = (timeFormatViewItem as ViewEditor).Options.FindByID(timeFormatOption.ID);
                        var comboBoxItem = new Telerik.WinControls.UI.RadComboBoxItem(viewItemOption.Resources.GetTextByCurrentCulture()) { Tag = timeFormatOption.Value };
                        this.CB_DateTimeFormat_TimeFormat.Items.Add(comboBoxItem);
                    }
                    catch
                    {
                    }
                }

                if (this.CB_DateTimeFormat_TimeFormat.Items.Count > 0)
                {
                    this.CB_DateTimeFormat_TimeFormat.SelectedIndex = 0;
                }
            }
        }
        #endregion
    }
}
