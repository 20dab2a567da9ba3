namespace DRANOVIK.DS3.Windows.Client
{
    partial class FirmwareDownloadForm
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
            this.LBL_InverterValue = new System.Windows.Forms.Label();
            this.LBL_Revision = new System.Windows.Forms.Label();
            this.LBL_RevisionValue = new System.Windows.Forms.Label();
            this.LBL_Update = new System.Windows.Forms.Label();
            this.CB_Updates = new System.Windows.Forms.ComboBox();
            this.LBL_Controller = new System.Windows.Forms.Label();
            this.CB_Controllers = new System.Windows.Forms.ComboBox();
            this.PB_Progress = new System.Windows.Forms.ProgressBar();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Start = new System.Windows.Forms.Button();
            this.B_Close = new System.Windows.Forms.Button();
            this.TM_Progress = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // LBL_Inverter
            // 
            this.LBL_Inverter.AutoSize = true;
            this.LBL_Inverter.Location = new System.Drawing.Point(12, 15);
            this.LBL_Inverter.Name = "LBL_Inverter";
            this.LBL_Inverter.Size = new System.Drawing.Size(48, 13);
            this.LBL_Inverter.TabIndex = 0;
            this.LBL_Inverter.Text = "Inverter:";
            // 
            // LBL_InverterValue
            // 
            this.LBL_InverterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_InverterValue.AutoEllipsis = true;
            this.LBL_InverterValue.Location = new System.Drawing.Point(110, 15);
            this.LBL_InverterValue.Name = "LBL_InverterValue";
            this.LBL_InverterValue.Size = new System.Drawing.Size(302, 13);
            this.LBL_InverterValue.TabIndex = 1;
            // 
            // LBL_Revision
            // 
            this.LBL_Revision.AutoSize = true;
            this.LBL_Revision.Location = new System.Drawing.Point(12, 38);
            this.LBL_Revision.Name = "LBL_Revision";
            this.LBL_Revision.Size = new System.Drawing.Size(87, 13);
            this.LBL_Revision.TabIndex = 2;
            this.LBL_Revision.Text = "Current firmware:";
            // 
            // LBL_RevisionValue
            // 
            this.LBL_RevisionValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_RevisionValue.Location = new System.Drawing.Point(110, 38);
            this.LBL_RevisionValue.Name = "LBL_RevisionValue";
            this.LBL_RevisionValue.Size = new System.Drawing.Size(302, 13);
            this.LBL_RevisionValue.TabIndex = 3;
            // 
            // LBL_Update
            // 
            this.LBL_Update.AutoSize = true;
            this.LBL_Update.Location = new System.Drawing.Point(12, 65);
            this.LBL_Update.Name = "LBL_Update";
            this.LBL_Update.Size = new System.Drawing.Size(52, 13);
            this.LBL_Update.TabIndex = 4;
            this.LBL_Update.Text = "&Firmware:";
            // 
            // CB_Updates
            // 
            this.CB_Updates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_Updates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Updates.FormattingEnabled = true;
            this.CB_Updates.Location = new System.Drawing.Point(110, 62);
            this.CB_Updates.Name = "CB_Updates";
            this.CB_Updates.Size = new System.Drawing.Size(302, 21);
            this.CB_Updates.TabIndex = 5;
            this.CB_Updates.SelectedIndexChanged += new System.EventHandler(this.CB_Updates_SelectedIndexChanged);
            // 
            // LBL_Controller
            // 
            this.LBL_Controller.AutoSize = true;
            this.LBL_Controller.Location = new System.Drawing.Point(12, 92);
            this.LBL_Controller.Name = "LBL_Controller";
            this.LBL_Controller.Size = new System.Drawing.Size(54, 13);
            this.LBL_Controller.TabIndex = 6;
            this.LBL_Controller.Text = "&Controller:";
            // 
            // CB_Controllers
            // 
            this.CB_Controllers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_Controllers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Controllers.FormattingEnabled = true;
            this.CB_Controllers.Location = new System.Drawing.Point(110, 89);
            this.CB_Controllers.Name = "CB_Controllers";
            this.CB_Controllers.Size = new System.Drawing.Size(302, 21);
            this.CB_Controllers.TabIndex = 7;
            // 
            // PB_Progress
            // 
            this.PB_Progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PB_Progress.Location = new System.Drawing.Point(12, 124);
            this.PB_Progress.Name = "PB_Progress";
            this.PB_Progress.Size = new System.Drawing.Size(400, 18);
            this.PB_Progress.TabIndex = 8;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.AutoEllipsis = true;
            this.LBL_Status.Location = new System.Drawing.Point(12, 150);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(400, 13);
            this.LBL_Status.TabIndex = 9;
            // 
            // B_Start
            // 
            this.B_Start.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Start.Location = new System.Drawing.Point(256, 176);
            this.B_Start.Name = "B_Start";
            this.B_Start.Size = new System.Drawing.Size(75, 23);
            this.B_Start.TabIndex = 10;
            this.B_Start.Text = "&Download";
            this.B_Start.UseVisualStyleBackColor = true;
            this.B_Start.Click += new System.EventHandler(this.B_Start_Click);
            // 
            // B_Close
            // 
            this.B_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Close.Location = new System.Drawing.Point(337, 176);
            this.B_Close.Name = "B_Close";
            this.B_Close.Size = new System.Drawing.Size(75, 23);
            this.B_Close.TabIndex = 11;
            this.B_Close.Text = "Close";
            this.B_Close.UseVisualStyleBackColor = true;
            this.B_Close.Click += new System.EventHandler(this.B_Close_Click);
            // 
            // TM_Progress
            // 
            this.TM_Progress.Interval = 250;
            this.TM_Progress.Tick += new System.EventHandler(this.TM_Progress_Tick);
            // 
            // FirmwareDownloadForm
            // 
            this.AcceptButton = this.B_Start;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 211);
            this.Controls.Add(this.B_Close);
            this.Controls.Add(this.B_Start);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.PB_Progress);
            this.Controls.Add(this.CB_Controllers);
            this.Controls.Add(this.LBL_Controller);
            this.Controls.Add(this.CB_Updates);
            this.Controls.Add(this.LBL_Update);
            this.Controls.Add(this.LBL_RevisionValue);
            this.Controls.Add(this.LBL_Revision);
            this.Controls.Add(this.LBL_InverterValue);
            this.Controls.Add(this.LBL_Inverter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirmwareDownloadForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Firmware update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FirmwareDownloadForm_FormClosing);
            this.Shown += new System.EventHandler(this.FirmwareDownloadForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.Label LBL_InverterValue;
        private System.Windows.Forms.Label LBL_Revision;
        private System.Windows.Forms.Label LBL_RevisionValue;
        private System.Windows.Forms.Label LBL_Update;
        private System.Windows.Forms.ComboBox CB_Updates;
        private System.Windows.Forms.Label LBL_Controller;
        private System.Windows.Forms.ComboBox CB_Controllers;
        private System.Windows.Forms.ProgressBar PB_Progress;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Start;
        private System.Windows.Forms.Button B_Close;
        private System.Windows.Forms.Timer TM_Progress;
    }
}
