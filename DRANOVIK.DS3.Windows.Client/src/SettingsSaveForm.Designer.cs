namespace DRANOVIK.DS3.Windows.Client
{
    partial class SettingsSaveForm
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
            this.LBL_Settings = new System.Windows.Forms.Label();
            this.CLB_Settings = new System.Windows.Forms.CheckedListBox();
            this.B_All = new System.Windows.Forms.Button();
            this.B_None = new System.Windows.Forms.Button();
            this.LBL_File = new System.Windows.Forms.Label();
            this.TB_File = new System.Windows.Forms.TextBox();
            this.B_Browse = new System.Windows.Forms.Button();
            this.B_Save = new System.Windows.Forms.Button();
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
            this.LBL_Inverter.Size = new System.Drawing.Size(440, 20);
            this.LBL_Inverter.TabIndex = 0;
            this.LBL_Inverter.Text = "Inverter";
            // 
            // LBL_Settings
            // 
            this.LBL_Settings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Settings.Location = new System.Drawing.Point(12, 38);
            this.LBL_Settings.Name = "LBL_Settings";
            this.LBL_Settings.Size = new System.Drawing.Size(440, 16);
            this.LBL_Settings.TabIndex = 1;
            this.LBL_Settings.Text = "&Settings to save:";
            // 
            // CLB_Settings
            // 
            this.CLB_Settings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CLB_Settings.CheckOnClick = true;
            this.CLB_Settings.FormattingEnabled = true;
            this.CLB_Settings.IntegralHeight = false;
            this.CLB_Settings.Location = new System.Drawing.Point(12, 57);
            this.CLB_Settings.Name = "CLB_Settings";
            this.CLB_Settings.Size = new System.Drawing.Size(359, 200);
            this.CLB_Settings.TabIndex = 2;
            this.CLB_Settings.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CLB_Settings_ItemCheck);
            // 
            // B_All
            // 
            this.B_All.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_All.Location = new System.Drawing.Point(377, 57);
            this.B_All.Name = "B_All";
            this.B_All.Size = new System.Drawing.Size(75, 23);
            this.B_All.TabIndex = 3;
            this.B_All.Text = "&All";
            this.B_All.UseVisualStyleBackColor = true;
            this.B_All.Click += new System.EventHandler(this.B_All_Click);
            // 
            // B_None
            // 
            this.B_None.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_None.Location = new System.Drawing.Point(377, 86);
            this.B_None.Name = "B_None";
            this.B_None.Size = new System.Drawing.Size(75, 23);
            this.B_None.TabIndex = 4;
            this.B_None.Text = "&None";
            this.B_None.UseVisualStyleBackColor = true;
            this.B_None.Click += new System.EventHandler(this.B_None_Click);
            // 
            // LBL_File
            // 
            this.LBL_File.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_File.AutoSize = true;
            this.LBL_File.Location = new System.Drawing.Point(12, 270);
            this.LBL_File.Name = "LBL_File";
            this.LBL_File.Size = new System.Drawing.Size(26, 13);
            this.LBL_File.TabIndex = 5;
            this.LBL_File.Text = "&File:";
            // 
            // TB_File
            // 
            this.TB_File.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_File.Location = new System.Drawing.Point(44, 267);
            this.TB_File.Name = "TB_File";
            this.TB_File.Size = new System.Drawing.Size(327, 20);
            this.TB_File.TabIndex = 6;
            this.TB_File.TextChanged += new System.EventHandler(this.TB_File_TextChanged);
            // 
            // B_Browse
            // 
            this.B_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Browse.Location = new System.Drawing.Point(377, 265);
            this.B_Browse.Name = "B_Browse";
            this.B_Browse.Size = new System.Drawing.Size(75, 23);
            this.B_Browse.TabIndex = 7;
            this.B_Browse.Text = "&Browse...";
            this.B_Browse.UseVisualStyleBackColor = true;
            this.B_Browse.Click += new System.EventHandler(this.B_Browse_Click);
            // 
            // B_Save
            // 
            this.B_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Save.Location = new System.Drawing.Point(296, 303);
            this.B_Save.Name = "B_Save";
            this.B_Save.Size = new System.Drawing.Size(75, 23);
            this.B_Save.TabIndex = 8;
            this.B_Save.Text = "Save";
            this.B_Save.UseVisualStyleBackColor = true;
            this.B_Save.Click += new System.EventHandler(this.B_Save_Click);
            // 
            // B_Cancel
            // 
            this.B_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Location = new System.Drawing.Point(377, 303);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(75, 23);
            this.B_Cancel.TabIndex = 9;
            this.B_Cancel.Text = "Cancel";
            this.B_Cancel.UseVisualStyleBackColor = true;
            // 
            // SettingsSaveForm
            // 
            this.AcceptButton = this.B_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Cancel;
            this.ClientSize = new System.Drawing.Size(464, 338);
            this.Controls.Add(this.B_Cancel);
            this.Controls.Add(this.B_Save);
            this.Controls.Add(this.B_Browse);
            this.Controls.Add(this.TB_File);
            this.Controls.Add(this.LBL_File);
            this.Controls.Add(this.B_None);
            this.Controls.Add(this.B_All);
            this.Controls.Add(this.CLB_Settings);
            this.Controls.Add(this.LBL_Settings);
            this.Controls.Add(this.LBL_Inverter);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "SettingsSaveForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.Label LBL_Settings;
        private System.Windows.Forms.CheckedListBox CLB_Settings;
        private System.Windows.Forms.Button B_All;
        private System.Windows.Forms.Button B_None;
        private System.Windows.Forms.Label LBL_File;
        private System.Windows.Forms.TextBox TB_File;
        private System.Windows.Forms.Button B_Browse;
        private System.Windows.Forms.Button B_Save;
        private System.Windows.Forms.Button B_Cancel;
    }
}
