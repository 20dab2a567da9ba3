/*
 * Gives one unit of a module its own column. GetContainer hands out P_Views rather than the
 * control itself, so view panels added there fill the space under a fixed caption strip.
 * Initialize only records the view tab and the inverter, which ViewTab and Inverter return
 * afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// Holds the view panels of one unit of a module, one column per unit: a caption strip on top
    /// (P_Phase with LBL_Phase, which the view tab fills with the unit's phase) and the view panels
    /// below it in P_Views.
    /// </summary>
    public class ModuleViewContainer : UserControl, IViewContainer
    {
        #region Designer Stuff

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel P_Phase;
        private System.Windows.Forms.Label LBL_Phase;
        private System.Windows.Forms.Panel P_Views;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// P_Phase stays 24 pixels high, docked at the top, while P_Views is docked Fill, so the
        /// views get the rest of the height, e.g. 176 of the default 200.
        /// </summary>
        private void InitializeComponent()
        {
            this.P_Phase = new System.Windows.Forms.Panel();
            this.LBL_Phase = new System.Windows.Forms.Label();
            this.P_Views = new System.Windows.Forms.Panel();
            this.P_Phase.SuspendLayout();
            this.SuspendLayout();
            // 
            // P_Phase
            // 
            this.P_Phase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(254)))));
            this.P_Phase.Controls.Add(this.LBL_Phase);
            this.P_Phase.Dock = System.Windows.Forms.DockStyle.Top;
            this.P_Phase.Location = new System.Drawing.Point(0, 0);
            this.P_Phase.Margin = new System.Windows.Forms.Padding(0);
            this.P_Phase.Name = "P_Phase";
            this.P_Phase.Size = new System.Drawing.Size(200, 24);
            this.P_Phase.TabIndex = 0;
            // 
            // LBL_Phase
            // 
            this.LBL_Phase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Phase.Location = new System.Drawing.Point(0, 0);
            this.LBL_Phase.Name = "LBL_Phase";
            this.LBL_Phase.Size = new System.Drawing.Size(200, 24);
            this.LBL_Phase.TabIndex = 0;
            this.LBL_Phase.Text = "Phase";
            this.LBL_Phase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // P_Views
            // 
            this.P_Views.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P_Views.Location = new System.Drawing.Point(0, 24);
            this.P_Views.Margin = new System.Windows.Forms.Padding(0);
            this.P_Views.Name = "P_Views";
            this.P_Views.Size = new System.Drawing.Size(200, 176);
            this.P_Views.TabIndex = 1;
            // 
            // ModuleViewContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The view area is added first, so the docked caption strip is laid out before it.
            this.Controls.Add(this.P_Views);
            this.Controls.Add(this.P_Phase);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ModuleViewContainer";
            this.Size = new System.Drawing.Size(200, 200);
            this.P_Phase.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructors

        public ModuleViewContainer()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            InitializeComponent();
        }

        #endregion Constructors

        #region IViewContainer Members

        /// <summary>
        /// Only stores the references; ViewTab and Inverter are null until this is called.
        /// </summary>
        public virtual void Initialize(IViewTabControl viewTab, IInverter inverter)
        {
            ViewTab = viewTab;
            Inverter = inverter;
        }

        public IViewTabControl ViewTab { get; protected set; }

        public IInverter Inverter { get; protected set; }

        /// <summary>
        /// The view panels go below the phase caption; they are the only children of P_Views.
        /// </summary>
        public virtual Control GetContainer()
        {
            return P_Views;
        }

        #endregion
    }
}
