namespace DRANOVIK.DS3.Windows.Client
{
    partial class SelfTestForm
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
            this.STC_SelfTest = new DRANOVIK.Windows.SelfTestControl();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Start = new System.Windows.Forms.Button();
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
            this.LBL_Inverter.Size = new System.Drawing.Size(420, 13);
            this.LBL_Inverter.TabIndex = 0;
            // 
            // STC_SelfTest
            // 
            this.STC_SelfTest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.STC_SelfTest.IsBusy = false;
            this.STC_SelfTest.Location = new System.Drawing.Point(12, 32);
            this.STC_SelfTest.Name = "STC_SelfTest";
            this.STC_SelfTest.Size = new System.Drawing.Size(420, 620);
            this.STC_SelfTest.TabIndex = 1;
            this.STC_SelfTest.Starting += new DRANOVIK.Windows.SelfTestControl.StartingDelegate(this.STC_SelfTest_Starting);
            this.STC_SelfTest.Ending += new DRANOVIK.Windows.SelfTestControl.EndingDelegate(this.STC_SelfTest_Ending);
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.AutoEllipsis = true;
            this.LBL_Status.Location = new System.Drawing.Point(12, 665);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(258, 13);
            this.LBL_Status.TabIndex = 2;
            // 
            // B_Start
            // 
            this.B_Start.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Start.Location = new System.Drawing.Point(276, 660);
            this.B_Start.Name = "B_Start";
            this.B_Start.Size = new System.Drawing.Size(75, 23);
            this.B_Start.TabIndex = 3;
            this.B_Start.Text = "&Start";
            this.B_Start.UseVisualStyleBackColor = true;
            this.B_Start.Click += new System.EventHandler(this.B_Start_Click);
            // 
            // B_Close
            // 
            this.B_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Close.Location = new System.Drawing.Point(357, 660);
            this.B_Close.Name = "B_Close";
            this.B_Close.Size = new System.Drawing.Size(75, 23);
            this.B_Close.TabIndex = 4;
            this.B_Close.Text = "Close";
            this.B_Close.UseVisualStyleBackColor = true;
            this.B_Close.Click += new System.EventHandler(this.B_Close_Click);
            // 
            // SelfTestForm
            // 
            this.AcceptButton = this.B_Start;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 695);
            this.Controls.Add(this.B_Close);
            this.Controls.Add(this.B_Start);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.STC_SelfTest);
            this.Controls.Add(this.LBL_Inverter);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 300);
            this.Name = "SelfTestForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Self test";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelfTestForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SelfTestForm_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private DRANOVIK.Windows.SelfTestControl STC_SelfTest;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Start;
        private System.Windows.Forms.Button B_Close;
    }
}
