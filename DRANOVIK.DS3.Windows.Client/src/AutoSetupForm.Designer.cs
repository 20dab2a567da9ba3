namespace DRANOVIK.DS3.Windows.Client
{
    partial class AutoSetupForm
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
            this.LBL_Mode = new System.Windows.Forms.Label();
            this.LBL_ModeValue = new System.Windows.Forms.Label();
            this.LBL_Country = new System.Windows.Forms.Label();
            this.CB_Countries = new System.Windows.Forms.ComboBox();
            this.PB_Progress = new System.Windows.Forms.ProgressBar();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Start = new System.Windows.Forms.Button();
            this.B_OK = new System.Windows.Forms.Button();
            this.B_Cancel = new System.Windows.Forms.Button();
            this.BW_Setup = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // LBL_Inverter
            // 
            this.LBL_Inverter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Inverter.AutoEllipsis = true;
            this.LBL_Inverter.Location = new System.Drawing.Point(12, 12);
            this.LBL_Inverter.Name = "LBL_Inverter";
            this.LBL_Inverter.Size = new System.Drawing.Size(400, 13);
            this.LBL_Inverter.TabIndex = 0;
            // 
            // LBL_Mode
            // 
            this.LBL_Mode.AutoSize = true;
            this.LBL_Mode.Location = new System.Drawing.Point(12, 38);
            this.LBL_Mode.Name = "LBL_Mode";
            this.LBL_Mode.Size = new System.Drawing.Size(37, 13);
            this.LBL_Mode.TabIndex = 1;
            this.LBL_Mode.Text = "Mode:";
            // 
            // LBL_ModeValue
            // 
            this.LBL_ModeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_ModeValue.Location = new System.Drawing.Point(90, 38);
            this.LBL_ModeValue.Name = "LBL_ModeValue";
            this.LBL_ModeValue.Size = new System.Drawing.Size(322, 13);
            this.LBL_ModeValue.TabIndex = 2;
            // 
            // LBL_Country
            // 
            this.LBL_Country.AutoSize = true;
            this.LBL_Country.Location = new System.Drawing.Point(12, 65);
            this.LBL_Country.Name = "LBL_Country";
            this.LBL_Country.Size = new System.Drawing.Size(46, 13);
            this.LBL_Country.TabIndex = 3;
            this.LBL_Country.Text = "&Country:";
            // 
            // CB_Countries
            // 
            this.CB_Countries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_Countries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Countries.FormattingEnabled = true;
            this.CB_Countries.Location = new System.Drawing.Point(90, 62);
            this.CB_Countries.Name = "CB_Countries";
            this.CB_Countries.Size = new System.Drawing.Size(322, 21);
            this.CB_Countries.TabIndex = 4;
            // 
            // PB_Progress
            // 
            this.PB_Progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PB_Progress.Location = new System.Drawing.Point(12, 96);
            this.PB_Progress.Name = "PB_Progress";
            this.PB_Progress.Size = new System.Drawing.Size(400, 16);
            this.PB_Progress.TabIndex = 5;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.AutoEllipsis = true;
            this.LBL_Status.Location = new System.Drawing.Point(12, 120);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(400, 13);
            this.LBL_Status.TabIndex = 6;
            // 
            // B_Start
            // 
            this.B_Start.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Start.Location = new System.Drawing.Point(175, 146);
            this.B_Start.Name = "B_Start";
            this.B_Start.Size = new System.Drawing.Size(75, 23);
            this.B_Start.TabIndex = 7;
            this.B_Start.Text = "&Set up";
            this.B_Start.UseVisualStyleBackColor = true;
            this.B_Start.Click += new System.EventHandler(this.B_Start_Click);
            // 
            // B_OK
            // 
            this.B_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.B_OK.Location = new System.Drawing.Point(256, 146);
            this.B_OK.Name = "B_OK";
            this.B_OK.Size = new System.Drawing.Size(75, 23);
            this.B_OK.TabIndex = 8;
            this.B_OK.Text = "OK";
            this.B_OK.UseVisualStyleBackColor = true;
            // 
            // B_Cancel
            // 
            this.B_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Location = new System.Drawing.Point(337, 146);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(75, 23);
            this.B_Cancel.TabIndex = 9;
            this.B_Cancel.Text = "Cancel";
            this.B_Cancel.UseVisualStyleBackColor = true;
            // 
            // BW_Setup
            // 
            this.BW_Setup.WorkerReportsProgress = true;
            this.BW_Setup.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BW_Setup_DoWork);
            this.BW_Setup.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BW_Setup_ProgressChanged);
            this.BW_Setup.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BW_Setup_RunWorkerCompleted);
            // 
            // AutoSetupForm
            // 
            this.AcceptButton = this.B_Start;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Cancel;
            this.ClientSize = new System.Drawing.Size(424, 181);
            this.Controls.Add(this.B_Cancel);
            this.Controls.Add(this.B_OK);
            this.Controls.Add(this.B_Start);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.PB_Progress);
            this.Controls.Add(this.CB_Countries);
            this.Controls.Add(this.LBL_Country);
            this.Controls.Add(this.LBL_ModeValue);
            this.Controls.Add(this.LBL_Mode);
            this.Controls.Add(this.LBL_Inverter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Automatic setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoSetupForm_FormClosing);
            this.Shown += new System.EventHandler(this.AutoSetupForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.Label LBL_Mode;
        private System.Windows.Forms.Label LBL_ModeValue;
        private System.Windows.Forms.Label LBL_Country;
        private System.Windows.Forms.ComboBox CB_Countries;
        private System.Windows.Forms.ProgressBar PB_Progress;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Start;
        private System.Windows.Forms.Button B_OK;
        private System.Windows.Forms.Button B_Cancel;
        private System.ComponentModel.BackgroundWorker BW_Setup;
    }
}
