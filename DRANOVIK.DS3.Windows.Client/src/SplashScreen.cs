using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Start-up window with the program's name and the step the start is at. There is one splash
    /// screen at a time, handled through the static members: ShowSplash opens it, Status shows a
    /// step, CloseSplash closes it. It lives on the UI thread, so each new status is painted at
    /// once, while the start blocks the message loop.
    /// </summary>
    public class SplashScreen : Form
    {
        #region Designer Stuff

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LBL_Title;
        private System.Windows.Forms.Label LBL_Version;
        private System.Windows.Forms.Label LBL_Status;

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
            this.LBL_Title = new System.Windows.Forms.Label();
            this.LBL_Version = new System.Windows.Forms.Label();
            this.LBL_Status = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LBL_Title
            // 
            this.LBL_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Title.Location = new System.Drawing.Point(12, 30);
            this.LBL_Title.Name = "LBL_Title";
            this.LBL_Title.Size = new System.Drawing.Size(376, 40);
            this.LBL_Title.TabIndex = 0;
            this.LBL_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LBL_Version
            // 
            this.LBL_Version.Location = new System.Drawing.Point(12, 75);
            this.LBL_Version.Name = "LBL_Version";
            this.LBL_Version.Size = new System.Drawing.Size(376, 20);
            this.LBL_Version.TabIndex = 1;
            this.LBL_Version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Location = new System.Drawing.Point(12, 150);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new System.Drawing.Size(376, 20);
            this.LBL_Status.TabIndex = 2;
            this.LBL_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.ClientSize = new System.Drawing.Size(400, 180);
            this.ControlBox = false;
            this.Controls.Add(this.LBL_Status);
            this.Controls.Add(this.LBL_Version);
            this.Controls.Add(this.LBL_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion

        private static SplashScreen splash;
        private static string status;

        public SplashScreen()
        {
            InitializeComponent();

            Assembly assembly = Assembly.GetExecutingAssembly();
            LBL_Title.Text = Application.ProductName;
            LBL_Version.Text = "Version " + assembly.GetName().Version;
        }

        /// <summary>
        /// Opens the splash screen, unless it is already open.
        /// </summary>
        public static void ShowSplash()
        {
            if (splash == null || splash.IsDisposed)
            {
                splash = new SplashScreen();
                splash.Show();
                splash.Refresh();
            }
        }

        /// <summary>
        /// The step the start is at; setting it repaints the splash screen at once. Without an open
        /// splash screen it is only kept.
        /// </summary>
        public static string Status
        {
            get { return status; }
            set
            {
                status = value;
                if (splash != null && !splash.IsDisposed)
                {
                    splash.LBL_Status.Text = value;
                    splash.LBL_Status.Refresh();
                }
            }
        }

        /// <summary>
        /// Closes the splash screen; nothing happens when it is not open.
        /// </summary>
        public static void CloseSplash()
        {
            if (splash != null)
            {
                if (!splash.IsDisposed)
                {
                    splash.Close();
                    splash.Dispose();
                }
                splash = null;
            }
        }
    }
}
