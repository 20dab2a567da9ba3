namespace DRANOVIK.DS3.Windows.Client
{
    partial class G4LogsViewer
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
            this.LBL_LogType = new System.Windows.Forms.Label();
            this.CB_LogType = new System.Windows.Forms.ComboBox();
            this.DGV_Logs = new System.Windows.Forms.DataGridView();
            this.LogColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Refresh = new System.Windows.Forms.Button();
            this.B_Save = new System.Windows.Forms.Button();
            this.B_Close = new System.Windows.Forms.Button();
            this.BW_Read = new System.ComponentModel.BackgroundWorker();
            this.SFD_Logs = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Logs)).BeginInit();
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
            // LBL_LogType
            // 
            this.LBL_LogType.AutoSize = true;
            this.LBL_LogType.Location = new System.Drawing.Point(12, 37);
            this.LBL_LogType.Name = "LBL_LogType";
            this.LBL_LogType.Size = new System.Drawing.Size(28, 13);
            this.LBL_LogType.TabIndex = 1;
            this.LBL_LogType.Text = "&Log:";
            // 
            // CB_LogType
            // 
            this.CB_LogType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_LogType.FormattingEnabled = true;
            this.CB_LogType.Location = new System.Drawing.Point(60, 34);
            this.CB_LogType.Name = "CB_LogType";
            this.CB_LogType.Size = new System.Drawing.Size(220, 21);
            this.CB_LogType.TabIndex = 2;
            this.CB_LogType.SelectedIndexChanged += new System.EventHandler(this.CB_LogType_SelectedIndexChanged);
            // 
            // DGV_Logs
            // 
            this.DGV_Logs.AllowUserToAddRows = false;
            this.DGV_Logs.AllowUserToDeleteRows = false;
            this.DGV_Logs.AllowUserToResizeRows = false;
            this.DGV_Logs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DGV_Logs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DGV_Logs.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DGV_Logs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV_Logs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LogColumn,
            this.DescriptionColumn,
            this.ValueColumn,
            this.UnitColumn});
            this.DGV_Logs.Location = new System.Drawing.Point(12, 63);
            this.DGV_Logs.Name = "DGV_Logs";
            this.DGV_Logs.ReadOnly = true;
            this.DGV_Logs.RowHeadersVisible = false;
            this.DGV_Logs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_Logs.Size = new System.Drawing.Size(560, 249);
            this.DGV_Logs.TabIndex = 3;
            // 
            // LogColumn
            // 
            this.LogColumn.FillWeight = 20F;
            this.LogColumn.HeaderText = "Log";
            this.LogColumn.Name = "LogColumn";
            this.LogColumn.ReadOnly = true;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.FillWeight = 45F;
            this.DescriptionColumn.HeaderText = "Description";
            this.DescriptionColumn.Name = "DescriptionColumn";
            this.DescriptionColumn.ReadOnly = true;
            // 
            // ValueColumn
            // 
            this.ValueColumn.FillWeight = 25F;
            this.ValueColumn.HeaderText = "Value";
            this.ValueColumn.Name = "ValueColumn";
            this.ValueColumn.ReadOnly = true;
            // 
            // UnitColumn
            // 
            this.UnitColumn.FillWeight = 10F;
            this.UnitColumn.HeaderText = "Unit";
            this.UnitColumn.Name = "UnitColumn";
            this.UnitColumn.ReadOnly = true;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.AutoEllipsis = true;
            this.LBL_Status.Location = new System.Drawing.Point(12, 325);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(308, 13);
            this.LBL_Status.TabIndex = 4;
            // 
            // B_Refresh
            // 
            this.B_Refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Refresh.Location = new System.Drawing.Point(335, 320);
            this.B_Refresh.Name = "B_Refresh";
            this.B_Refresh.Size = new System.Drawing.Size(75, 23);
            this.B_Refresh.TabIndex = 5;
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
            this.B_Save.TabIndex = 6;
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
            this.B_Close.TabIndex = 7;
            this.B_Close.Text = "Close";
            this.B_Close.UseVisualStyleBackColor = true;
            // 
            // BW_Read
            // 
            this.BW_Read.WorkerSupportsCancellation = true;
            this.BW_Read.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BW_Read_DoWork);
            this.BW_Read.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BW_Read_RunWorkerCompleted);
            // 
            // SFD_Logs
            // 
            this.SFD_Logs.DefaultExt = "csv";
            this.SFD_Logs.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            this.SFD_Logs.Title = "Save the logs";
            // 
            // G4LogsViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Close;
            this.ClientSize = new System.Drawing.Size(584, 355);
            this.Controls.Add(this.B_Close);
            this.Controls.Add(this.B_Save);
            this.Controls.Add(this.B_Refresh);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.DGV_Logs);
            this.Controls.Add(this.CB_LogType);
            this.Controls.Add(this.LBL_LogType);
            this.Controls.Add(this.LBL_Inverter);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 250);
            this.Name = "G4LogsViewer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Logs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.G4LogsViewer_FormClosing);
            this.Shown += new System.EventHandler(this.G4LogsViewer_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Logs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.Label LBL_LogType;
        private System.Windows.Forms.ComboBox CB_LogType;
        private System.Windows.Forms.DataGridView DGV_Logs;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescriptionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitColumn;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Refresh;
        private System.Windows.Forms.Button B_Save;
        private System.Windows.Forms.Button B_Close;
        private System.ComponentModel.BackgroundWorker BW_Read;
        private System.Windows.Forms.SaveFileDialog SFD_Logs;
    }
}
