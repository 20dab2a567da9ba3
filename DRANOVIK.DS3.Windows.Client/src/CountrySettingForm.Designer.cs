namespace DRANOVIK.DS3.Windows.Client
{
    partial class CountrySettingForm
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
            this.SCE_Country = new DRANOVIK.Windows.SetupCountryEditor();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Close = new System.Windows.Forms.Button();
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
            // SCE_Country
            // 
            this.SCE_Country.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SCE_Country.Location = new System.Drawing.Point(12, 32);
            this.SCE_Country.Name = "SCE_Country";
            this.SCE_Country.Size = new System.Drawing.Size(400, 300);
            this.SCE_Country.TabIndex = 1;
            this.SCE_Country.Actualizing += new System.EventHandler(this.SCE_Country_Actualizing);
            this.SCE_Country.Actualized += new System.EventHandler(this.SCE_Country_Actualized);
            this.SCE_Country.CountrySelecting += new System.EventHandler(this.SCE_Country_CountrySelecting);
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.AutoEllipsis = true;
            this.LBL_Status.Location = new System.Drawing.Point(12, 345);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(316, 13);
            this.LBL_Status.TabIndex = 2;
            // 
            // B_Close
            // 
            this.B_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Close.Location = new System.Drawing.Point(337, 340);
            this.B_Close.Name = "B_Close";
            this.B_Close.Size = new System.Drawing.Size(75, 23);
            this.B_Close.TabIndex = 3;
            this.B_Close.Text = "Close";
            this.B_Close.UseVisualStyleBackColor = true;
            // 
            // CountrySettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Close;
            this.ClientSize = new System.Drawing.Size(424, 375);
            this.Controls.Add(this.B_Close);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.SCE_Country);
            this.Controls.Add(this.LBL_Inverter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CountrySettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Country setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CountrySettingForm_FormClosing);
            this.Shown += new System.EventHandler(this.CountrySettingForm_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private DRANOVIK.Windows.SetupCountryEditor SCE_Country;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Close;
    }
}
