namespace DRANOVIK.DS3.Windows.Client
{
    partial class SearchInverterForm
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
            this.LBL_Group = new System.Windows.Forms.Label();
            this.CB_Group = new System.Windows.Forms.ComboBox();
            this.CC_Connection = new DRANOVIK.Windows.ConnectionControl();
            this.B_Search = new System.Windows.Forms.Button();
            this.GB_Found = new System.Windows.Forms.GroupBox();
            this.CC_Devices = new DRANOVIK.Windows.ConfigurationControl();
            this.PB_Progress = new System.Windows.Forms.ProgressBar();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_OK = new System.Windows.Forms.Button();
            this.B_Cancel = new System.Windows.Forms.Button();
            this.GB_Found.SuspendLayout();
            this.SuspendLayout();
            // 
            // LBL_Group
            // 
            this.LBL_Group.AutoSize = true;
            this.LBL_Group.Location = new System.Drawing.Point(12, 15);
            this.LBL_Group.Name = "LBL_Group";
            this.LBL_Group.Size = new System.Drawing.Size(71, 13);
            this.LBL_Group.TabIndex = 0;
            this.LBL_Group.Text = "Add to &group:";
            // 
            // CB_Group
            // 
            this.CB_Group.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_Group.DisplayMember = "Title";
            this.CB_Group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Group.FormattingEnabled = true;
            this.CB_Group.Location = new System.Drawing.Point(100, 12);
            this.CB_Group.Name = "CB_Group";
            this.CB_Group.Size = new System.Drawing.Size(312, 21);
            this.CB_Group.TabIndex = 1;
            // 
            // CC_Connection
            // 
            this.CC_Connection.Location = new System.Drawing.Point(9, 42);
            this.CC_Connection.Name = "CC_Connection";
            this.CC_Connection.Size = new System.Drawing.Size(282, 86);
            this.CC_Connection.TabIndex = 2;
            // 
            // B_Search
            // 
            this.B_Search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Search.Location = new System.Drawing.Point(312, 63);
            this.B_Search.Name = "B_Search";
            this.B_Search.Size = new System.Drawing.Size(100, 23);
            this.B_Search.TabIndex = 3;
            this.B_Search.Text = "&Search";
            this.B_Search.UseVisualStyleBackColor = true;
            this.B_Search.Click += new System.EventHandler(this.B_Search_Click);
            // 
            // GB_Found
            // 
            this.GB_Found.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GB_Found.Controls.Add(this.CC_Devices);
            this.GB_Found.Location = new System.Drawing.Point(12, 134);
            this.GB_Found.Name = "GB_Found";
            this.GB_Found.Size = new System.Drawing.Size(400, 200);
            this.GB_Found.TabIndex = 4;
            this.GB_Found.TabStop = false;
            this.GB_Found.Text = "Found inverters";
            // 
            // CC_Devices
            // 
            this.CC_Devices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CC_Devices.Location = new System.Drawing.Point(3, 16);
            this.CC_Devices.Name = "CC_Devices";
            this.CC_Devices.Size = new System.Drawing.Size(394, 181);
            this.CC_Devices.TabIndex = 0;
            // 
            // PB_Progress
            // 
            this.PB_Progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PB_Progress.Location = new System.Drawing.Point(12, 342);
            this.PB_Progress.Name = "PB_Progress";
            this.PB_Progress.Size = new System.Drawing.Size(400, 16);
            this.PB_Progress.TabIndex = 5;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.Location = new System.Drawing.Point(12, 368);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(400, 13);
            this.LBL_Status.TabIndex = 6;
            // 
            // B_OK
            // 
            this.B_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.B_OK.Location = new System.Drawing.Point(256, 388);
            this.B_OK.Name = "B_OK";
            this.B_OK.Size = new System.Drawing.Size(75, 23);
            this.B_OK.TabIndex = 7;
            this.B_OK.Text = "OK";
            this.B_OK.UseVisualStyleBackColor = true;
            // 
            // B_Cancel
            // 
            this.B_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Location = new System.Drawing.Point(337, 388);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(75, 23);
            this.B_Cancel.TabIndex = 8;
            this.B_Cancel.Text = "Cancel";
            this.B_Cancel.UseVisualStyleBackColor = true;
            // 
            // SearchInverterForm
            // 
            this.AcceptButton = this.B_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Cancel;
            this.ClientSize = new System.Drawing.Size(424, 423);
            this.Controls.Add(this.B_Cancel);
            this.Controls.Add(this.B_OK);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.PB_Progress);
            this.Controls.Add(this.GB_Found);
            this.Controls.Add(this.B_Search);
            this.Controls.Add(this.CC_Connection);
            this.Controls.Add(this.CB_Group);
            this.Controls.Add(this.LBL_Group);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 400);
            this.Name = "SearchInverterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search for inverters";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchInverterForm_FormClosing);
            this.GB_Found.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Group;
        private System.Windows.Forms.ComboBox CB_Group;
        private DRANOVIK.Windows.ConnectionControl CC_Connection;
        private System.Windows.Forms.Button B_Search;
        private System.Windows.Forms.GroupBox GB_Found;
        private DRANOVIK.Windows.ConfigurationControl CC_Devices;
        private System.Windows.Forms.ProgressBar PB_Progress;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_OK;
        private System.Windows.Forms.Button B_Cancel;
    }
}
