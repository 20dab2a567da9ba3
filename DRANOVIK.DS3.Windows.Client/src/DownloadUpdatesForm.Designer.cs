namespace DRANOVIK.DS3.Windows.Client
{
    partial class DownloadUpdatesForm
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
            this.LBL_Location = new System.Windows.Forms.Label();
            this.LBL_Updates = new System.Windows.Forms.Label();
            this.CLB_Updates = new System.Windows.Forms.CheckedListBox();
            this.PB_Busy = new System.Windows.Forms.ProgressBar();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Check = new System.Windows.Forms.Button();
            this.B_Install = new System.Windows.Forms.Button();
            this.B_Close = new System.Windows.Forms.Button();
            this.FBD_Path = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // LBL_Location
            // 
            this.LBL_Location.Location = new System.Drawing.Point(12, 9);
            this.LBL_Location.Name = "LBL_Location";
            this.LBL_Location.Size = new System.Drawing.Size(460, 30);
            // 
            // LBL_Updates
            // 
            this.LBL_Updates.AutoSize = true;
            this.LBL_Updates.Location = new System.Drawing.Point(12, 42);
            this.LBL_Updates.Name = "LBL_Updates";
            this.LBL_Updates.Text = "Available &updates:";
            // 
            // CLB_Updates
            // 
            this.CLB_Updates.CheckOnClick = true;
            this.CLB_Updates.Location = new System.Drawing.Point(12, 60);
            this.CLB_Updates.Name = "CLB_Updates";
            this.CLB_Updates.Size = new System.Drawing.Size(460, 124);
            this.CLB_Updates.TabIndex = 1;
            // 
            // PB_Busy
            // 
            this.PB_Busy.Location = new System.Drawing.Point(12, 192);
            this.PB_Busy.MarqueeAnimationSpeed = 50;
            this.PB_Busy.Name = "PB_Busy";
            this.PB_Busy.Size = new System.Drawing.Size(460, 10);
            this.PB_Busy.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.PB_Busy.Visible = false;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Location = new System.Drawing.Point(12, 208);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(460, 44);
            // 
            // B_Check
            // 
            this.B_Check.Location = new System.Drawing.Point(12, 258);
            this.B_Check.Name = "B_Check";
            this.B_Check.Size = new System.Drawing.Size(100, 23);
            this.B_Check.TabIndex = 2;
            this.B_Check.Text = "Check &again";
            this.B_Check.Click += new System.EventHandler(this.B_Check_Click);
            // 
            // B_Install
            // 
            this.B_Install.Enabled = false;
            this.B_Install.Location = new System.Drawing.Point(236, 258);
            this.B_Install.Name = "B_Install";
            this.B_Install.Size = new System.Drawing.Size(155, 23);
            this.B_Install.TabIndex = 3;
            this.B_Install.Text = "&Download and install";
            this.B_Install.Click += new System.EventHandler(this.B_Install_Click);
            // 
            // B_Close
            // 
            this.B_Close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.B_Close.Location = new System.Drawing.Point(397, 258);
            this.B_Close.Name = "B_Close";
            this.B_Close.Size = new System.Drawing.Size(75, 23);
            this.B_Close.TabIndex = 4;
            this.B_Close.Text = "Close";
            // 
            // DownloadUpdatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Close;
            this.ClientSize = new System.Drawing.Size(484, 293);
            this.Controls.Add(this.LBL_Location);
            this.Controls.Add(this.LBL_Updates);
            this.Controls.Add(this.CLB_Updates);
            this.Controls.Add(this.PB_Busy);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.B_Check);
            this.Controls.Add(this.B_Install);
            this.Controls.Add(this.B_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadUpdatesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check for updates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadUpdatesForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Location;
        private System.Windows.Forms.Label LBL_Updates;
        private System.Windows.Forms.CheckedListBox CLB_Updates;
        private System.Windows.Forms.ProgressBar PB_Busy;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Check;
        private System.Windows.Forms.Button B_Install;
        private System.Windows.Forms.Button B_Close;
        private System.Windows.Forms.FolderBrowserDialog FBD_Path;
    }
}
