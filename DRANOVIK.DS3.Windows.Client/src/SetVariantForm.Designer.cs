namespace DRANOVIK.DS3.Windows.Client
{
    partial class SetVariantForm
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
            this.LBL_Current = new System.Windows.Forms.Label();
            this.LBL_CurrentValue = new System.Windows.Forms.Label();
            this.LBL_Lock = new System.Windows.Forms.Label();
            this.LBL_LockValue = new System.Windows.Forms.Label();
            this.LBL_Variant = new System.Windows.Forms.Label();
            this.CB_Variants = new System.Windows.Forms.ComboBox();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.B_Set = new System.Windows.Forms.Button();
            this.B_Close = new System.Windows.Forms.Button();
            this.BW_Variant = new System.ComponentModel.BackgroundWorker();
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
            // LBL_Current
            // 
            this.LBL_Current.AutoSize = true;
            this.LBL_Current.Location = new System.Drawing.Point(12, 38);
            this.LBL_Current.Name = "LBL_Current";
            this.LBL_Current.Size = new System.Drawing.Size(81, 13);
            this.LBL_Current.TabIndex = 1;
            this.LBL_Current.Text = "Current variant:";
            // 
            // LBL_CurrentValue
            // 
            this.LBL_CurrentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_CurrentValue.Location = new System.Drawing.Point(110, 38);
            this.LBL_CurrentValue.Name = "LBL_CurrentValue";
            this.LBL_CurrentValue.Size = new System.Drawing.Size(302, 13);
            this.LBL_CurrentValue.TabIndex = 2;
            // 
            // LBL_Lock
            // 
            this.LBL_Lock.AutoSize = true;
            this.LBL_Lock.Location = new System.Drawing.Point(12, 60);
            this.LBL_Lock.Name = "LBL_Lock";
            this.LBL_Lock.Size = new System.Drawing.Size(69, 13);
            this.LBL_Lock.TabIndex = 3;
            this.LBL_Lock.Text = "Variant lock:";
            // 
            // LBL_LockValue
            // 
            this.LBL_LockValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_LockValue.Location = new System.Drawing.Point(110, 60);
            this.LBL_LockValue.Name = "LBL_LockValue";
            this.LBL_LockValue.Size = new System.Drawing.Size(302, 13);
            this.LBL_LockValue.TabIndex = 4;
            // 
            // LBL_Variant
            // 
            this.LBL_Variant.AutoSize = true;
            this.LBL_Variant.Location = new System.Drawing.Point(12, 87);
            this.LBL_Variant.Name = "LBL_Variant";
            this.LBL_Variant.Size = new System.Drawing.Size(67, 13);
            this.LBL_Variant.TabIndex = 5;
            this.LBL_Variant.Text = "&New variant:";
            // 
            // CB_Variants
            // 
            this.CB_Variants.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CB_Variants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Variants.FormattingEnabled = true;
            this.CB_Variants.Location = new System.Drawing.Point(110, 84);
            this.CB_Variants.Name = "CB_Variants";
            this.CB_Variants.Size = new System.Drawing.Size(302, 21);
            this.CB_Variants.TabIndex = 6;
            this.CB_Variants.SelectedIndexChanged += new System.EventHandler(this.CB_Variants_SelectedIndexChanged);
            // 
            // LBL_Status
            // 
            this.LBL_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Status.Location = new System.Drawing.Point(12, 115);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(400, 30);
            this.LBL_Status.TabIndex = 7;
            // 
            // B_Set
            // 
            this.B_Set.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Set.Location = new System.Drawing.Point(256, 152);
            this.B_Set.Name = "B_Set";
            this.B_Set.Size = new System.Drawing.Size(75, 23);
            this.B_Set.TabIndex = 8;
            this.B_Set.Text = "&Set";
            this.B_Set.UseVisualStyleBackColor = true;
            this.B_Set.Click += new System.EventHandler(this.B_Set_Click);
            // 
            // B_Close
            // 
            this.B_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Close.Location = new System.Drawing.Point(337, 152);
            this.B_Close.Name = "B_Close";
            this.B_Close.Size = new System.Drawing.Size(75, 23);
            this.B_Close.TabIndex = 9;
            this.B_Close.Text = "Close";
            this.B_Close.UseVisualStyleBackColor = true;
            // 
            // BW_Variant
            // 
            this.BW_Variant.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BW_Variant_DoWork);
            this.BW_Variant.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BW_Variant_RunWorkerCompleted);
            // 
            // SetVariantForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Close;
            this.ClientSize = new System.Drawing.Size(424, 187);
            this.Controls.Add(this.B_Close);
            this.Controls.Add(this.B_Set);
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.CB_Variants);
            this.Controls.Add(this.LBL_Variant);
            this.Controls.Add(this.LBL_LockValue);
            this.Controls.Add(this.LBL_Lock);
            this.Controls.Add(this.LBL_CurrentValue);
            this.Controls.Add(this.LBL_Current);
            this.Controls.Add(this.LBL_Inverter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetVariantForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set variant";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetVariantForm_FormClosing);
            this.Shown += new System.EventHandler(this.SetVariantForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Inverter;
        private System.Windows.Forms.Label LBL_Current;
        private System.Windows.Forms.Label LBL_CurrentValue;
        private System.Windows.Forms.Label LBL_Lock;
        private System.Windows.Forms.Label LBL_LockValue;
        private System.Windows.Forms.Label LBL_Variant;
        private System.Windows.Forms.ComboBox CB_Variants;
        private System.Windows.Forms.Label LBL_Status;
        private System.Windows.Forms.Button B_Set;
        private System.Windows.Forms.Button B_Close;
        private System.ComponentModel.BackgroundWorker BW_Variant;
    }
}
