namespace DRANOVIK.DS3.Windows.Client
{
    partial class UpdateEepRomForm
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
            this.components = new System.ComponentModel.Container();
            this.LBL_Inverter = new System.Windows.Forms.Label();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.PB_Progress = new System.Windows.Forms.ProgressBar();
            this.B_Retry = new System.Windows.Forms.Button();
            this.B_Cancel = new System.Windows.Forms.Button();
            this.T_Close = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // LBL_Inverter
            // 
            this.LBL_Inverter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Inverter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Inverter.Location = new System.Drawing.Point(12, 12);
            this.LBL_Inverter.Name = "LBL_Inverter";
            this.LBL_Inverter.Size = new System.Drawing.Size(360, 20);
            this.LBL_Inverter.TabIndex = 0;
            this.LBL_Inverter.Text = "Inverter";
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.Location = new System.Drawing.Point(12, 38);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(360, 32);
            this.LBL_Status.TabIndex = 1;
            this.LBL_Status.Text = "Storing the settings into the EEPROM of the inverter...";
            // 
            // PB_Progress
            // 
            this.PB_Progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PB_Progress.Location = new System.Drawing.Point(12, 76);
            this.PB_Progress.Name = "PB_Progress";
            this.PB_Progress.Size = new System.Drawing.Size(360, 18);
            this.PB_Progress.TabIndex = 2;
            // 
            // B_Retry
            // 
            this.B_Retry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Retry.Enabled = false;
            this.B_Retry.Location = new System.Drawing.Point(216, 108);
            this.B_Retry.Name = "B_Retry";
            this.B_Retry.Size = new System.Drawing.Size(75, 23);
            this.B_Retry.TabIndex = 3;
            this.B_Retry.Text = "&Retry";
            this.B_Retry.UseVisualStyleBackColor = true;
            this.B_Retry.Click += new System.EventHandler(this.B_Retry_Click);
            // 
            // B_Cancel
            // 
            this.B_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Enabled = false;
            this.B_Cancel.Location = new System.Drawing.Point(297, 108);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(75, 23);
            this.B_Cancel.TabIndex = 4;
            this.B_Cancel.Text = "Cancel";
            this.B_Cancel.UseVisualStyleBackColor = true;
            // 
            // T_Close
            // 
            this.T_Close.Interval = 1000;
            this.T_Close.Tick += new System.EventHandler(this.T_Close_Tick);
            // 
            // UpdateEepRomForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 143);
            this.Controls.Add(this.B_Cancel);
            this.Controls.Add(this.B_Retry);
            this.Controls.Add(this.PB_Progress);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.LBL_Inverter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateEepRomForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Store into EEPROM";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.ProgressBar PB_Progress;
        private System.Windows.Forms.Button B_Retry;
        private System.Windows.Forms.Button B_Cancel;
        private System.Windows.Forms.Timer T_Close;
    }
}
