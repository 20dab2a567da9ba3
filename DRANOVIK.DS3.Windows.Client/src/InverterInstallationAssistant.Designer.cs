namespace DRANOVIK.DS3.Windows.Client
{
    partial class InverterInstallationAssistant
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
            this.P_Header = new System.Windows.Forms.Panel();
            this.LBL_Title = new System.Windows.Forms.Label();
            this.LBL_Step = new System.Windows.Forms.Label();
            this.P_Content = new System.Windows.Forms.Panel();
            this.P_Line = new System.Windows.Forms.Panel();
            this.B_Back = new System.Windows.Forms.Button();
            this.B_Next = new System.Windows.Forms.Button();
            this.B_Cancel = new System.Windows.Forms.Button();
            this.P_Header.SuspendLayout();
            this.SuspendLayout();
            // 
            // P_Header
            // 
            this.P_Header.BackColor = System.Drawing.Color.White;
            this.P_Header.Controls.Add(this.LBL_Title);
            this.P_Header.Controls.Add(this.LBL_Step);
            this.P_Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.P_Header.Location = new System.Drawing.Point(0, 0);
            this.P_Header.Name = "P_Header";
            this.P_Header.Size = new System.Drawing.Size(720, 40);
            this.P_Header.TabIndex = 0;
            // 
            // LBL_Title
            // 
            this.LBL_Title.AutoSize = true;
            this.LBL_Title.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Title.Location = new System.Drawing.Point(12, 9);
            this.LBL_Title.Name = "LBL_Title";
            this.LBL_Title.Text = "Inverter installation";
            // 
            // LBL_Step
            // 
            this.LBL_Step.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Step.Location = new System.Drawing.Point(600, 14);
            this.LBL_Step.Name = "LBL_Step";
            this.LBL_Step.Size = new System.Drawing.Size(108, 16);
            this.LBL_Step.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // P_Content
            // 
            this.P_Content.Location = new System.Drawing.Point(0, 40);
            this.P_Content.Name = "P_Content";
            this.P_Content.Size = new System.Drawing.Size(720, 344);
            this.P_Content.TabIndex = 1;
            // 
            // P_Line
            // 
            this.P_Line.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.P_Line.Location = new System.Drawing.Point(0, 386);
            this.P_Line.Name = "P_Line";
            this.P_Line.Size = new System.Drawing.Size(720, 1);
            this.P_Line.TabIndex = 2;
            // 
            // B_Back
            // 
            this.B_Back.Location = new System.Drawing.Point(452, 396);
            this.B_Back.Name = "B_Back";
            this.B_Back.Size = new System.Drawing.Size(80, 23);
            this.B_Back.TabIndex = 3;
            this.B_Back.Text = "< &Back";
            this.B_Back.Click += new System.EventHandler(this.B_Back_Click);
            // 
            // B_Next
            // 
            this.B_Next.Location = new System.Drawing.Point(538, 396);
            this.B_Next.Name = "B_Next";
            this.B_Next.Size = new System.Drawing.Size(80, 23);
            this.B_Next.TabIndex = 4;
            this.B_Next.Text = "&Next >";
            this.B_Next.Click += new System.EventHandler(this.B_Next_Click);
            // 
            // B_Cancel
            // 
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Location = new System.Drawing.Point(628, 396);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(80, 23);
            this.B_Cancel.TabIndex = 5;
            this.B_Cancel.Text = "Cancel";
            // 
            // InverterInstallationAssistant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Cancel;
            this.ClientSize = new System.Drawing.Size(720, 431);
            this.Controls.Add(this.P_Header);
            this.Controls.Add(this.P_Content);
            this.Controls.Add(this.P_Line);
            this.Controls.Add(this.B_Back);
            this.Controls.Add(this.B_Next);
            this.Controls.Add(this.B_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InverterInstallationAssistant";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Inverter installation assistant";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InverterInstallationAssistant_FormClosing);
            this.P_Header.ResumeLayout(false);
            this.P_Header.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel P_Header;
        private System.Windows.Forms.Label LBL_Title;
        private System.Windows.Forms.Label LBL_Step;
        private System.Windows.Forms.Panel P_Content;
        private System.Windows.Forms.Panel P_Line;
        private System.Windows.Forms.Button B_Back;
        private System.Windows.Forms.Button B_Next;
        private System.Windows.Forms.Button B_Cancel;
    }
}
