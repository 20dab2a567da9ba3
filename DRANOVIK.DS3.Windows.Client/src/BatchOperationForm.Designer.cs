namespace DRANOVIK.DS3.Windows.Client
{
    partial class BatchOperationForm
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
            this.LBL_Type = new System.Windows.Forms.Label();
            this.CB_Type = new System.Windows.Forms.ComboBox();
            this.LBL_File = new System.Windows.Forms.Label();
            this.TB_File = new System.Windows.Forms.TextBox();
            this.B_Browse = new System.Windows.Forms.Button();
            this.B_Load = new System.Windows.Forms.Button();
            this.LV_Values = new System.Windows.Forms.ListView();
            this.LBL_Inverters = new System.Windows.Forms.Label();
            this.CLB_Inverters = new System.Windows.Forms.CheckedListBox();
            this.B_Run = new System.Windows.Forms.Button();
            this.TB_Log = new System.Windows.Forms.TextBox();
            this.B_Close = new System.Windows.Forms.Button();
            this.OFD_Batch = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // LBL_Type
            // 
            this.LBL_Type.AutoSize = true;
            this.LBL_Type.Location = new System.Drawing.Point(12, 15);
            this.LBL_Type.Name = "LBL_Type";
            this.LBL_Type.Text = "Inverter &type:";
            // 
            // CB_Type
            // 
            this.CB_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Type.Location = new System.Drawing.Point(100, 12);
            this.CB_Type.Name = "CB_Type";
            this.CB_Type.Size = new System.Drawing.Size(326, 21);
            this.CB_Type.TabIndex = 1;
            this.CB_Type.SelectedIndexChanged += new System.EventHandler(this.CB_Type_SelectedIndexChanged);
            // 
            // LBL_File
            // 
            this.LBL_File.AutoSize = true;
            this.LBL_File.Location = new System.Drawing.Point(12, 44);
            this.LBL_File.Name = "LBL_File";
            this.LBL_File.Text = "Batch &file:";
            // 
            // TB_File
            // 
            this.TB_File.Location = new System.Drawing.Point(100, 41);
            this.TB_File.Name = "TB_File";
            this.TB_File.Size = new System.Drawing.Size(326, 20);
            this.TB_File.TabIndex = 3;
            // 
            // B_Browse
            // 
            this.B_Browse.Location = new System.Drawing.Point(432, 39);
            this.B_Browse.Name = "B_Browse";
            this.B_Browse.Size = new System.Drawing.Size(90, 23);
            this.B_Browse.TabIndex = 4;
            this.B_Browse.Text = "&Browse...";
            this.B_Browse.Click += new System.EventHandler(this.B_Browse_Click);
            // 
            // B_Load
            // 
            this.B_Load.Location = new System.Drawing.Point(432, 68);
            this.B_Load.Name = "B_Load";
            this.B_Load.Size = new System.Drawing.Size(90, 23);
            this.B_Load.TabIndex = 5;
            this.B_Load.Text = "&Load";
            this.B_Load.Click += new System.EventHandler(this.B_Load_Click);
            // 
            // LV_Values
            // 
            this.LV_Values.Columns.Add("Setting", 200);
            this.LV_Values.Columns.Add("Value", 110);
            this.LV_Values.FullRowSelect = true;
            this.LV_Values.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LV_Values.Location = new System.Drawing.Point(12, 68);
            this.LV_Values.Name = "LV_Values";
            this.LV_Values.Size = new System.Drawing.Size(414, 110);
            this.LV_Values.TabIndex = 6;
            this.LV_Values.View = System.Windows.Forms.View.Details;
            // 
            // LBL_Inverters
            // 
            this.LBL_Inverters.AutoSize = true;
            this.LBL_Inverters.Location = new System.Drawing.Point(12, 186);
            this.LBL_Inverters.Name = "LBL_Inverters";
            this.LBL_Inverters.Text = "&Inverters to write to:";
            // 
            // CLB_Inverters
            // 
            this.CLB_Inverters.CheckOnClick = true;
            this.CLB_Inverters.Location = new System.Drawing.Point(12, 204);
            this.CLB_Inverters.Name = "CLB_Inverters";
            this.CLB_Inverters.Size = new System.Drawing.Size(414, 94);
            this.CLB_Inverters.TabIndex = 8;
            // 
            // B_Run
            // 
            this.B_Run.Location = new System.Drawing.Point(432, 204);
            this.B_Run.Name = "B_Run";
            this.B_Run.Size = new System.Drawing.Size(90, 23);
            this.B_Run.TabIndex = 9;
            this.B_Run.Text = "&Run";
            this.B_Run.Click += new System.EventHandler(this.B_Run_Click);
            // 
            // TB_Log
            // 
            this.TB_Log.Location = new System.Drawing.Point(12, 306);
            this.TB_Log.Multiline = true;
            this.TB_Log.Name = "TB_Log";
            this.TB_Log.ReadOnly = true;
            this.TB_Log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TB_Log.Size = new System.Drawing.Size(510, 90);
            this.TB_Log.TabIndex = 10;
            this.TB_Log.WordWrap = false;
            // 
            // B_Close
            // 
            this.B_Close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.B_Close.Location = new System.Drawing.Point(447, 404);
            this.B_Close.Name = "B_Close";
            this.B_Close.Size = new System.Drawing.Size(75, 23);
            this.B_Close.TabIndex = 11;
            this.B_Close.Text = "Close";
            // 
            // OFD_Batch
            // 
            this.OFD_Batch.DefaultExt = "xml";
            this.OFD_Batch.Filter = "Batch files (*.xml)|*.xml|All files (*.*)|*.*";
            this.OFD_Batch.Title = "Batch file";
            // 
            // BatchOperationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Close;
            this.ClientSize = new System.Drawing.Size(534, 439);
            this.Controls.Add(this.LBL_Type);
            this.Controls.Add(this.CB_Type);
            this.Controls.Add(this.LBL_File);
            this.Controls.Add(this.TB_File);
            this.Controls.Add(this.B_Browse);
            this.Controls.Add(this.B_Load);
            this.Controls.Add(this.LV_Values);
            this.Controls.Add(this.LBL_Inverters);
            this.Controls.Add(this.CLB_Inverters);
            this.Controls.Add(this.B_Run);
            this.Controls.Add(this.TB_Log);
            this.Controls.Add(this.B_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchOperationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Batch operation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BatchOperationForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Type;
        private System.Windows.Forms.ComboBox CB_Type;
        private System.Windows.Forms.Label LBL_File;
        private System.Windows.Forms.TextBox TB_File;
        private System.Windows.Forms.Button B_Browse;
        private System.Windows.Forms.Button B_Load;
        private System.Windows.Forms.ListView LV_Values;
        private System.Windows.Forms.Label LBL_Inverters;
        private System.Windows.Forms.CheckedListBox CLB_Inverters;
        private System.Windows.Forms.Button B_Run;
        private System.Windows.Forms.TextBox TB_Log;
        private System.Windows.Forms.Button B_Close;
        private System.Windows.Forms.OpenFileDialog OFD_Batch;
    }
}
