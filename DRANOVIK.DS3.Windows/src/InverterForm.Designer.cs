namespace DRANOVIK.DS3.Windows
{
    partial class InverterForm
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InverterForm));
            this.IL_States = new System.Windows.Forms.ImageList(this.components);
            this.LB_ID = new System.Windows.Forms.Label();
            this.PB_State = new System.Windows.Forms.PictureBox();
            this.TS = new Telerik.WinControls.UI.RadTabStrip();
            this.LP_Breadcrumps = new LayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.PB_State)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TS)).BeginInit();
            this.SuspendLayout();
            // 
            // IL_States
            // 
            this.IL_States.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IL_States.ImageStream")));
            this.IL_States.TransparentColor = System.Drawing.Color.Transparent;
            this.IL_States.Images.SetKeyName(0, "media_stop.png");
            this.IL_States.Images.SetKeyName(1, "media_stop_red.png");
            this.IL_States.Images.SetKeyName(2, "media_play.png");
            this.IL_States.Images.SetKeyName(3, "media_play_green.png");
            this.IL_States.Images.SetKeyName(4, "warning.png");
            this.IL_States.Images.SetKeyName(5, "hourglass.png");
            // 
            // LB_ID
            // 
            this.LB_ID.AutoSize = true;
            this.LB_ID.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LB_ID.Location = new System.Drawing.Point(59, 4);
            this.LB_ID.Name = "LB_ID";
            this.LB_ID.Size = new System.Drawing.Size(110, 24);
            this.LB_ID.TabIndex = 1;
            this.LB_ID.Text = "0000000000";
            // 
            // PB_State
            // 
            this.PB_State.Location = new System.Drawing.Point(4, 4);
            this.PB_State.Name = "PB_State";
            this.PB_State.Size = new System.Drawing.Size(48, 48);
            this.PB_State.TabIndex = 0;
            this.PB_State.TabStop = false;
            // 
            // TS
            // 
            this.TS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TS.AutoScroll = true;
            this.TS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(254)))));
            this.TS.Location = new System.Drawing.Point(4, 58);
            this.TS.Name = "TS";
            this.TS.RootElement.ClipDrawing = true;
            this.TS.RootElement.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            this.TS.ScrollOffsetStep = 5;
            this.TS.Size = new System.Drawing.Size(539, 257);
            this.TS.TabIndex = 4;
            this.TS.TabScrollButtonsPosition = Telerik.WinControls.UI.TabScrollButtonsPosition.BothSides;
            this.TS.TabSelecting += new Telerik.WinControls.UI.TabCancelEventHandler(this.TS_TabSelecting);
            this.TS.TabSelected += new Telerik.WinControls.UI.TabEventHandler(this.TS_TabSelected);
            ((Telerik.WinControls.UI.RadTabStripElement)(this.TS.GetChildAt(0))).TabScrollButtonsPosition = Telerik.WinControls.UI.TabScrollButtonsPosition.BothSides;
            ((Telerik.WinControls.UI.RadTabStripElement)(this.TS.GetChildAt(0))).StretchBaseMode = Telerik.WinControls.UI.TabBaseStretchMode.StretchToTabsArea;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.TS.GetChildAt(0).GetChildAt(0).GetChildAt(1))).NumberOfColors = 4;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.TS.GetChildAt(0).GetChildAt(0).GetChildAt(1))).GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.TS.GetChildAt(0).GetChildAt(0).GetChildAt(1))).ZIndex = 6;
            // 
            // LP_Breadcrumps
            // 
            this.LP_Breadcrumps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LP_Breadcrumps.Location = new System.Drawing.Point(63, 31);
            this.LP_Breadcrumps.Margin = new System.Windows.Forms.Padding(0);
            this.LP_Breadcrumps.Name = "LP_Breadcrumps";
            this.LP_Breadcrumps.Size = new System.Drawing.Size(480, 21);
            this.LP_Breadcrumps.TabIndex = 5;
            // 
            // InverterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LP_Breadcrumps);
            this.Controls.Add(this.TS);
            this.Controls.Add(this.LB_ID);
            this.Controls.Add(this.PB_State);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(300, 100);
            this.Name = "InverterForm";
            this.Size = new System.Drawing.Size(546, 320);
            ((System.ComponentModel.ISupportInitialize)(this.PB_State)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList IL_States;
        private System.Windows.Forms.PictureBox PB_State;
        private System.Windows.Forms.Label LB_ID;
        private Telerik.WinControls.UI.RadTabStrip TS;
        private LayoutPanel LP_Breadcrumps;
    }
}
