using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Shows the program's name, version and copyright, as the client assembly states them.
    /// </summary>
    public class AboutBox : Form
    {
        #region Designer Stuff

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LBL_Product;
        private System.Windows.Forms.Label LBL_Version;
        private System.Windows.Forms.Label LBL_Copyright;
        private System.Windows.Forms.Button B_OK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LBL_Product = new System.Windows.Forms.Label();
            this.LBL_Version = new System.Windows.Forms.Label();
            this.LBL_Copyright = new System.Windows.Forms.Label();
            this.B_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LBL_Product
            // 
            this.LBL_Product.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Product.Location = new System.Drawing.Point(12, 12);
            this.LBL_Product.Name = "LBL_Product";
            this.LBL_Product.Size = new System.Drawing.Size(310, 24);
            this.LBL_Product.TabIndex = 0;
            // 
            // LBL_Version
            // 
            this.LBL_Version.Location = new System.Drawing.Point(12, 44);
            this.LBL_Version.Name = "LBL_Version";
            this.LBL_Version.Size = new System.Drawing.Size(310, 20);
            this.LBL_Version.TabIndex = 1;
            // 
            // LBL_Copyright
            // 
            this.LBL_Copyright.Location = new System.Drawing.Point(12, 68);
            this.LBL_Copyright.Name = "LBL_Copyright";
            this.LBL_Copyright.Size = new System.Drawing.Size(310, 20);
            this.LBL_Copyright.TabIndex = 2;
            // 
            // B_OK
            // 
            this.B_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.B_OK.Location = new System.Drawing.Point(247, 100);
            this.B_OK.Name = "B_OK";
            this.B_OK.Size = new System.Drawing.Size(75, 23);
            this.B_OK.TabIndex = 3;
            this.B_OK.Text = "OK";
            this.B_OK.UseVisualStyleBackColor = true;
            this.B_OK.Click += new System.EventHandler(this.B_OK_Click);
            // 
            // AboutBox
            // 
            this.AcceptButton = this.B_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_OK;
            this.ClientSize = new System.Drawing.Size(334, 135);
            this.Controls.Add(this.B_OK);
            this.Controls.Add(this.LBL_Copyright);
            this.Controls.Add(this.LBL_Version);
            this.Controls.Add(this.LBL_Product);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        public AboutBox()
        {
            InitializeComponent();

            // GetExecutingAssembly is the assembly holding this form, not necessarily the
            // process's entry assembly.
            Assembly assembly = Assembly.GetExecutingAssembly();
            Text = "About " + Application.ProductName;
            LBL_Product.Text = Application.ProductName;
            LBL_Version.Text = "Version " + assembly.GetName().Version;

            object[] copyright = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            LBL_Copyright.Text = copyright.Length > 0 ? ((AssemblyCopyrightAttribute)copyright[0]).Copyright : String.Empty;
        }

        private void B_OK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
