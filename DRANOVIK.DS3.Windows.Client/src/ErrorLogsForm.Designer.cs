namespace DRANOVIK.DS3.Windows.Client
{
    partial class ErrorLogsForm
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
            this.DGV_Log = new System.Windows.Forms.DataGridView();
            this.IndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimestampColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CategoryColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Refresh = new System.Windows.Forms.Button();
            this.B_Save = new System.Windows.Forms.Button();
            this.B_Close = new System.Windows.Forms.Button();
            this.BW_Read = new System.ComponentModel.BackgroundWorker();
            this.SFD_Log = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Log)).BeginInit();
            this.SuspendLayout();
            // 
            // LBL_Inverter
            // 
            this.LBL_Inverter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Inverter.AutoEllipsis = true;
            this.LBL_Inverter.Location = new System.Drawing.Point(12, 12);
            this.LBL_Inverter.Name = "LBL_Inverter";
            this.LBL_Inverter.Size = new System.Drawing.Size(560, 13);
            this.LBL_Inverter.TabIndex = 0;
            // 
            // DGV_Log
            // 
            this.DGV_Log.AllowUserToAddRows = false;
            this.DGV_Log.AllowUserToDeleteRows = false;
            this.DGV_Log.AllowUserToResizeRows = false;
            this.DGV_Log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DGV_Log.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DGV_Log.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DGV_Log.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV_Log.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IndexColumn,
            this.TimestampColumn,
            this.CategoryColumn,
            this.DetailsColumn});
            this.DGV_Log.Location = new System.Drawing.Point(12, 32);
            this.DGV_Log.Name = "DGV_Log";
            this.DGV_Log.ReadOnly = true;
            this.DGV_Log.RowHeadersVisible = false;
            this.DGV_Log.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_Log.Size = new System.Drawing.Size(560, 280);
            this.DGV_Log.TabIndex = 1;
            // 
            // IndexColumn
            // 
            this.IndexColumn.FillWeight = 10F;
            this.IndexColumn.HeaderText = "No.";
            this.IndexColumn.Name = "IndexColumn";
            this.IndexColumn.ReadOnly = true;
            // 
            // TimestampColumn
            // 
            this.TimestampColumn.FillWeight = 25F;
            this.TimestampColumn.HeaderText = "Date / time";
            this.TimestampColumn.Name = "TimestampColumn";
            this.TimestampColumn.ReadOnly = true;
            // 
            // CategoryColumn
            // 
            this.CategoryColumn.FillWeight = 30F;
            this.CategoryColumn.HeaderText = "Error";
            this.CategoryColumn.Name = "CategoryColumn";
            this.CategoryColumn.ReadOnly = true;
            // 
            // DetailsColumn
            // 
            this.DetailsColumn.FillWeight = 35F;
            this.DetailsColumn.HeaderText = "Details";
            this.DetailsColumn.Name = "DetailsColumn";
            this.DetailsColumn.ReadOnly = true;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.AutoEllipsis = true;
            this.LBL_Status.Location = new System.Drawing.Point(12, 325);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(308, 13);
            this.LBL_Status.TabIndex = 2;
            // 
            // B_Refresh
            // 
            this.B_Refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Refresh.Location = new System.Drawing.Point(335, 320);
            this.B_Refresh.Name = "B_Refresh";
            this.B_Refresh.Size = new System.Drawing.Size(75, 23);
            this.B_Refresh.TabIndex = 3;
            this.B_Refresh.Text = "&Refresh";
            this.B_Refresh.UseVisualStyleBackColor = true;
            this.B_Refresh.Click += new System.EventHandler(this.B_Refresh_Click);
            // 
            // B_Save
            // 
            this.B_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Save.Location = new System.Drawing.Point(416, 320);
            this.B_Save.Name = "B_Save";
            this.B_Save.Size = new System.Drawing.Size(75, 23);
            this.B_Save.TabIndex = 4;
            this.B_Save.Text = "&Save...";
            this.B_Save.UseVisualStyleBackColor = true;
            this.B_Save.Click += new System.EventHandler(this.B_Save_Click);
            // 
            // B_Close
            // 
            this.B_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Close.Location = new System.Drawing.Point(497, 320);
            this.B_Close.Name = "B_Close";
            this.B_Close.Size = new System.Drawing.Size(75, 23);
            this.B_Close.TabIndex = 5;
            this.B_Close.Text = "Close";
            this.B_Close.UseVisualStyleBackColor = true;
            // 
            // BW_Read
            // 
            this.BW_Read.WorkerReportsProgress = true;
            this.BW_Read.WorkerSupportsCancellation = true;
            this.BW_Read.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BW_Read_DoWork);
            this.BW_Read.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BW_Read_ProgressChanged);
            this.BW_Read.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BW_Read_RunWorkerCompleted);
            // 
            // SFD_Log
            // 
            this.SFD_Log.DefaultExt = "csv";
            this.SFD_Log.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            this.SFD_Log.Title = "Save the error log";
            // 
            // ErrorLogsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Close;
            this.ClientSize = new System.Drawing.Size(584, 355);
            this.Controls.Add(this.B_Close);
            this.Controls.Add(this.B_Save);
            this.Controls.Add(this.B_Refresh);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.DGV_Log);
            this.Controls.Add(this.LBL_Inverter);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 250);
            this.Name = "ErrorLogsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error log";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorLogsForm_FormClosing);
            this.Shown += new System.EventHandler(this.ErrorLogsForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Log)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.DataGridView DGV_Log;
        private System.Windows.Forms.DataGridViewTextBoxColumn IndexColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimestampColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn CategoryColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DetailsColumn;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Refresh;
        private System.Windows.Forms.Button B_Save;
        private System.Windows.Forms.Button B_Close;
        private System.ComponentModel.BackgroundWorker BW_Read;
        private System.Windows.Forms.SaveFileDialog SFD_Log;
    }
}
