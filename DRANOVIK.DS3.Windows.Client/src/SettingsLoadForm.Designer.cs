namespace DRANOVIK.DS3.Windows.Client
{
    partial class SettingsLoadForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.LBL_Inverter = new System.Windows.Forms.Label();
            this.LBL_File = new System.Windows.Forms.Label();
            this.TB_File = new System.Windows.Forms.TextBox();
            this.B_Browse = new System.Windows.Forms.Button();
            this.LBL_FileInfo = new System.Windows.Forms.Label();
            this.LV_Settings = new System.Windows.Forms.ListView();
            this.CH_Setting = new System.Windows.Forms.ColumnHeader();
            this.CH_Value = new System.Windows.Forms.ColumnHeader();
            this.CH_ID = new System.Windows.Forms.ColumnHeader();
            this.CH_Note = new System.Windows.Forms.ColumnHeader();
            this.CB_StoreToEeprom = new System.Windows.Forms.CheckBox();
            this.B_Write = new System.Windows.Forms.Button();
            this.B_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LBL_Inverter
            // 
            this.LBL_Inverter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Inverter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Inverter.Location = new System.Drawing.Point(12, 12);
            this.LBL_Inverter.Name = "LBL_Inverter";
            this.LBL_Inverter.Size = new System.Drawing.Size(520, 20);
            this.LBL_Inverter.TabIndex = 0;
            this.LBL_Inverter.Text = "Inverter";
            // 
            // LBL_File
            // 
            this.LBL_File.AutoSize = true;
            this.LBL_File.Location = new System.Drawing.Point(12, 43);
            this.LBL_File.Name = "LBL_File";
            this.LBL_File.Size = new System.Drawing.Size(26, 13);
            this.LBL_File.TabIndex = 1;
            this.LBL_File.Text = "&File:";
            // 
            // TB_File
            // 
            this.TB_File.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_File.Location = new System.Drawing.Point(44, 40);
            this.TB_File.Name = "TB_File";
            this.TB_File.Size = new System.Drawing.Size(407, 20);
            this.TB_File.TabIndex = 2;
            this.TB_File.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TB_File_KeyDown);
            // 
            // B_Browse
            // 
            this.B_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Browse.Location = new System.Drawing.Point(457, 38);
            this.B_Browse.Name = "B_Browse";
            this.B_Browse.Size = new System.Drawing.Size(75, 23);
            this.B_Browse.TabIndex = 3;
            this.B_Browse.Text = "&Open...";
            this.B_Browse.UseVisualStyleBackColor = true;
            this.B_Browse.Click += new System.EventHandler(this.B_Browse_Click);
            // 
            // LBL_FileInfo
            // 
            this.LBL_FileInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_FileInfo.Location = new System.Drawing.Point(12, 68);
            this.LBL_FileInfo.Name = "LBL_FileInfo";
            this.LBL_FileInfo.Size = new System.Drawing.Size(520, 30);
            this.LBL_FileInfo.TabIndex = 4;
            this.LBL_FileInfo.Text = "Choose a settings file.";
            // 
            // LV_Settings
            // 
            this.LV_Settings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LV_Settings.CheckBoxes = true;
            this.LV_Settings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CH_Setting,
            this.CH_Value,
            this.CH_ID,
            this.CH_Note});
            this.LV_Settings.FullRowSelect = true;
            this.LV_Settings.HideSelection = false;
            this.LV_Settings.Location = new System.Drawing.Point(12, 101);
            this.LV_Settings.Name = "LV_Settings";
            this.LV_Settings.Size = new System.Drawing.Size(520, 200);
            this.LV_Settings.TabIndex = 5;
            this.LV_Settings.UseCompatibleStateImageBehavior = false;
            this.LV_Settings.View = System.Windows.Forms.View.Details;
            this.LV_Settings.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LV_Settings_ItemCheck);
            this.LV_Settings.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LV_Settings_ItemChecked);
            // 
            // CH_Setting
            // 
            this.CH_Setting.Text = "Setting";
            this.CH_Setting.Width = 170;
            // 
            // CH_Value
            // 
            this.CH_Value.Text = "Value";
            this.CH_Value.Width = 120;
            // 
            // CH_ID
            // 
            this.CH_ID.Text = "ID / address";
            this.CH_ID.Width = 140;
            // 
            // CH_Note
            // 
            this.CH_Note.Text = "";
            this.CH_Note.Width = 80;
            // 
            // CB_StoreToEeprom
            // 
            this.CB_StoreToEeprom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CB_StoreToEeprom.AutoSize = true;
            this.CB_StoreToEeprom.Location = new System.Drawing.Point(12, 313);
            this.CB_StoreToEeprom.Name = "CB_StoreToEeprom";
            this.CB_StoreToEeprom.Size = new System.Drawing.Size(220, 17);
            this.CB_StoreToEeprom.TabIndex = 6;
            this.CB_StoreToEeprom.Text = "&Store into the EEPROM after writing";
            this.CB_StoreToEeprom.UseVisualStyleBackColor = true;
            // 
            // B_Write
            // 
            this.B_Write.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Write.Location = new System.Drawing.Point(376, 309);
            this.B_Write.Name = "B_Write";
            this.B_Write.Size = new System.Drawing.Size(75, 23);
            this.B_Write.TabIndex = 7;
            this.B_Write.Text = "&Write";
            this.B_Write.UseVisualStyleBackColor = true;
            this.B_Write.Click += new System.EventHandler(this.B_Write_Click);
            // 
            // B_Cancel
            // 
            this.B_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Location = new System.Drawing.Point(457, 309);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(75, 23);
            this.B_Cancel.TabIndex = 8;
            this.B_Cancel.Text = "Cancel";
            this.B_Cancel.UseVisualStyleBackColor = true;
            // 
            // SettingsLoadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Cancel;
            this.ClientSize = new System.Drawing.Size(544, 344);
            this.Controls.Add(this.B_Cancel);
            this.Controls.Add(this.B_Write);
            this.Controls.Add(this.CB_StoreToEeprom);
            this.Controls.Add(this.LV_Settings);
            this.Controls.Add(this.LBL_FileInfo);
            this.Controls.Add(this.B_Browse);
            this.Controls.Add(this.TB_File);
            this.Controls.Add(this.LBL_File);
            this.Controls.Add(this.LBL_Inverter);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 300);
            this.Name = "SettingsLoadForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.Label LBL_File;
        private System.Windows.Forms.TextBox TB_File;
        private System.Windows.Forms.Button B_Browse;
        private System.Windows.Forms.Label LBL_FileInfo;
        private System.Windows.Forms.ListView LV_Settings;
        private System.Windows.Forms.ColumnHeader CH_Setting;
        private System.Windows.Forms.ColumnHeader CH_Value;
        private System.Windows.Forms.ColumnHeader CH_ID;
        private System.Windows.Forms.ColumnHeader CH_Note;
        private System.Windows.Forms.CheckBox CB_StoreToEeprom;
        private System.Windows.Forms.Button B_Write;
        private System.Windows.Forms.Button B_Cancel;
    }
}
