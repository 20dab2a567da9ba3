namespace DRANOVIK.DS3.Windows.Client
{
    partial class BinToDatConverterForm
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
            this.LBL_Files = new System.Windows.Forms.Label();
            this.LB_Files = new System.Windows.Forms.ListBox();
            this.B_Add = new System.Windows.Forms.Button();
            this.B_Remove = new System.Windows.Forms.Button();
            this.LBL_Type = new System.Windows.Forms.Label();
            this.CB_Type = new System.Windows.Forms.ComboBox();
            this.LBL_Output = new System.Windows.Forms.Label();
            this.TB_Output = new System.Windows.Forms.TextBox();
            this.B_Browse = new System.Windows.Forms.Button();
            this.B_Convert = new System.Windows.Forms.Button();
            this.TB_Log = new System.Windows.Forms.TextBox();
            this.B_Close = new System.Windows.Forms.Button();
            this.OFD_BinFiles = new System.Windows.Forms.OpenFileDialog();
            this.FBD_Output = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // LBL_Files
            // 
            this.LBL_Files.AutoSize = true;
            this.LBL_Files.Location = new System.Drawing.Point(12, 9);
            this.LBL_Files.Name = "LBL_Files";
            this.LBL_Files.Text = "Binary data &files (.bin):";
            // 
            // LB_Files
            // 
            this.LB_Files.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LB_Files.HorizontalScrollbar = true;
            this.LB_Files.Location = new System.Drawing.Point(12, 27);
            this.LB_Files.Name = "LB_Files";
            this.LB_Files.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LB_Files.Size = new System.Drawing.Size(414, 95);
            this.LB_Files.TabIndex = 1;
            this.LB_Files.SelectedIndexChanged += new System.EventHandler(this.LB_Files_SelectedIndexChanged);
            // 
            // B_Add
            // 
            this.B_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Add.Location = new System.Drawing.Point(432, 27);
            this.B_Add.Name = "B_Add";
            this.B_Add.Size = new System.Drawing.Size(90, 23);
            this.B_Add.TabIndex = 2;
            this.B_Add.Text = "&Add...";
            this.B_Add.Click += new System.EventHandler(this.B_Add_Click);
            // 
            // B_Remove
            // 
            this.B_Remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Remove.Enabled = false;
            this.B_Remove.Location = new System.Drawing.Point(432, 56);
            this.B_Remove.Name = "B_Remove";
            this.B_Remove.Size = new System.Drawing.Size(90, 23);
            this.B_Remove.TabIndex = 3;
            this.B_Remove.Text = "&Remove";
            this.B_Remove.Click += new System.EventHandler(this.B_Remove_Click);
            // 
            // LBL_Type
            // 
            this.LBL_Type.AutoSize = true;
            this.LBL_Type.Location = new System.Drawing.Point(12, 135);
            this.LBL_Type.Name = "LBL_Type";
            this.LBL_Type.Text = "&Inverter type:";
            // 
            // CB_Type
            // 
            this.CB_Type.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Type.Location = new System.Drawing.Point(100, 132);
            this.CB_Type.Name = "CB_Type";
            this.CB_Type.Size = new System.Drawing.Size(326, 21);
            this.CB_Type.TabIndex = 5;
            // 
            // LBL_Output
            // 
            this.LBL_Output.AutoSize = true;
            this.LBL_Output.Location = new System.Drawing.Point(12, 164);
            this.LBL_Output.Name = "LBL_Output";
            this.LBL_Output.Text = "&Output folder:";
            // 
            // TB_Output
            // 
            this.TB_Output.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_Output.Location = new System.Drawing.Point(100, 161);
            this.TB_Output.Name = "TB_Output";
            this.TB_Output.Size = new System.Drawing.Size(326, 20);
            this.TB_Output.TabIndex = 7;
            // 
            // B_Browse
            // 
            this.B_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Browse.Location = new System.Drawing.Point(432, 159);
            this.B_Browse.Name = "B_Browse";
            this.B_Browse.Size = new System.Drawing.Size(90, 23);
            this.B_Browse.TabIndex = 8;
            this.B_Browse.Text = "&Browse...";
            this.B_Browse.Click += new System.EventHandler(this.B_Browse_Click);
            // 
            // B_Convert
            // 
            this.B_Convert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Convert.Enabled = false;
            this.B_Convert.Location = new System.Drawing.Point(432, 193);
            this.B_Convert.Name = "B_Convert";
            this.B_Convert.Size = new System.Drawing.Size(90, 23);
            this.B_Convert.TabIndex = 9;
            this.B_Convert.Text = "&Convert";
            this.B_Convert.Click += new System.EventHandler(this.B_Convert_Click);
            // 
            // TB_Log
            // 
            this.TB_Log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_Log.Location = new System.Drawing.Point(12, 222);
            this.TB_Log.Multiline = true;
            this.TB_Log.Name = "TB_Log";
            this.TB_Log.ReadOnly = true;
            this.TB_Log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TB_Log.Size = new System.Drawing.Size(510, 100);
            this.TB_Log.TabIndex = 10;
            this.TB_Log.WordWrap = false;
            // 
            // B_Close
            // 
            this.B_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Close.Location = new System.Drawing.Point(447, 330);
            this.B_Close.Name = "B_Close";
            this.B_Close.Size = new System.Drawing.Size(75, 23);
            this.B_Close.TabIndex = 11;
            this.B_Close.Text = "Close";
            // 
            // OFD_BinFiles
            // 
            this.OFD_BinFiles.DefaultExt = "bin";
            this.OFD_BinFiles.Filter = "Binary data files (*.bin)|*.bin|All files (*.*)|*.*";
            this.OFD_BinFiles.Multiselect = true;
            this.OFD_BinFiles.Title = "Binary data files";
            // 
            // BinToDatConverterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Close;
            this.ClientSize = new System.Drawing.Size(534, 365);
            this.Controls.Add(this.LBL_Files);
            this.Controls.Add(this.LB_Files);
            this.Controls.Add(this.B_Add);
            this.Controls.Add(this.B_Remove);
            this.Controls.Add(this.LBL_Type);
            this.Controls.Add(this.CB_Type);
            this.Controls.Add(this.LBL_Output);
            this.Controls.Add(this.TB_Output);
            this.Controls.Add(this.B_Browse);
            this.Controls.Add(this.B_Convert);
            this.Controls.Add(this.TB_Log);
            this.Controls.Add(this.B_Close);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 340);
            this.Name = "BinToDatConverterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert .bin to .dat";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Files;
        private System.Windows.Forms.ListBox LB_Files;
        private System.Windows.Forms.Button B_Add;
        private System.Windows.Forms.Button B_Remove;
        private System.Windows.Forms.Label LBL_Type;
        private System.Windows.Forms.ComboBox CB_Type;
        private System.Windows.Forms.Label LBL_Output;
        private System.Windows.Forms.TextBox TB_Output;
        private System.Windows.Forms.Button B_Browse;
        private System.Windows.Forms.Button B_Convert;
        private System.Windows.Forms.TextBox TB_Log;
        private System.Windows.Forms.Button B_Close;
        private System.Windows.Forms.OpenFileDialog OFD_BinFiles;
        private System.Windows.Forms.FolderBrowserDialog FBD_Output;
    }
}
