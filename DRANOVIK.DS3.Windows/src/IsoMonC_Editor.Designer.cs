namespace DRANOVIK.DS3.Windows
{
    partial class IsoMonC_Editor
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton_IsoWarning = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButton_IsoError = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButton_PvMinus = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButton_PvPlus = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButton_IsoPvOff = new Telerik.WinControls.UI.RadRadioButton();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_PvMinus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_PvPlus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoPvOff)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton_IsoWarning);
            this.panel2.Controls.Add(this.radioButton_IsoError);
            this.panel2.Controls.Add(this.radioButton_PvMinus);
            this.panel2.Controls.Add(this.radioButton_PvPlus);
            this.panel2.Controls.Add(this.radioButton_IsoPvOff);
            this.panel2.Location = new System.Drawing.Point(0, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(120, 121);
            this.panel2.TabIndex = 8;
            this.panel2.Tag = "";
            // 
            // radioButton_IsoWarning
            // 
            this.radioButton_IsoWarning.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.radioButton_IsoWarning.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoWarning.IsChecked = false;
            this.radioButton_IsoWarning.Location = new System.Drawing.Point(3, 3);
            this.radioButton_IsoWarning.Name = "radioButton_IsoWarning";
            this.radioButton_IsoWarning.RadioCheckAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoWarning.Size = new System.Drawing.Size(69, 16);
            this.radioButton_IsoWarning.TabIndex = 8;
            this.radioButton_IsoWarning.Tag = "";
            this.radioButton_IsoWarning.Text = "bit 0,2,5,7";
            this.radioButton_IsoWarning.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_IsoWarning.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButton_IsoWarning.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radioButton_IsoWarning.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButton_ToggleStateChanged);
            // 
            // radioButton_IsoError
            // 
            this.radioButton_IsoError.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.radioButton_IsoError.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoError.IsChecked = false;
            this.radioButton_IsoError.Location = new System.Drawing.Point(3, 25);
            this.radioButton_IsoError.Name = "radioButton_IsoError";
            this.radioButton_IsoError.RadioCheckAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoError.Size = new System.Drawing.Size(69, 16);
            this.radioButton_IsoError.TabIndex = 8;
            this.radioButton_IsoError.Tag = "";
            this.radioButton_IsoError.Text = "bit 0,1,5,6";
            this.radioButton_IsoError.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_IsoError.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButton_IsoError.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radioButton_IsoError.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButton_ToggleStateChanged);
            // 
            // radioButton_PvMinus
            // 
            this.radioButton_PvMinus.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.radioButton_PvMinus.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_PvMinus.IsChecked = false;
            this.radioButton_PvMinus.Location = new System.Drawing.Point(3, 102);
            this.radioButton_PvMinus.Name = "radioButton_PvMinus";
            this.radioButton_PvMinus.RadioCheckAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_PvMinus.Size = new System.Drawing.Size(41, 16);
            this.radioButton_PvMinus.TabIndex = 7;
            this.radioButton_PvMinus.Tag = "";
            this.radioButton_PvMinus.Text = "bit 3";
            this.radioButton_PvMinus.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_PvMinus.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButton_PvMinus.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radioButton_PvMinus.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButton_ToggleStateChanged);
            // 
            // radioButton_PvPlus
            // 
            this.radioButton_PvPlus.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.radioButton_PvPlus.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_PvPlus.IsChecked = false;
            this.radioButton_PvPlus.Location = new System.Drawing.Point(3, 80);
            this.radioButton_PvPlus.Name = "radioButton_PvPlus";
            this.radioButton_PvPlus.RadioCheckAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_PvPlus.Size = new System.Drawing.Size(41, 16);
            this.radioButton_PvPlus.TabIndex = 6;
            this.radioButton_PvPlus.Tag = "";
            this.radioButton_PvPlus.Text = "bit 4";
            this.radioButton_PvPlus.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_PvPlus.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButton_PvPlus.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radioButton_PvPlus.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButton_ToggleStateChanged);
            // 
            // radioButton_IsoPvOff
            // 
            this.radioButton_IsoPvOff.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.radioButton_IsoPvOff.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoPvOff.IsChecked = false;
            this.radioButton_IsoPvOff.Location = new System.Drawing.Point(3, 58);
            this.radioButton_IsoPvOff.Name = "radioButton_IsoPvOff";
            this.radioButton_IsoPvOff.RadioCheckAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoPvOff.Size = new System.Drawing.Size(41, 16);
            this.radioButton_IsoPvOff.TabIndex = 7;
            this.radioButton_IsoPvOff.Tag = "";
            this.radioButton_IsoPvOff.Text = "bit 0";
            this.radioButton_IsoPvOff.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_IsoPvOff.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButton_IsoPvOff.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radioButton_IsoPvOff.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButton_ToggleStateChanged);
            // 
            // IsoMonC_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "IsoMonC_Editor";
            this.Size = new System.Drawing.Size(127, 129);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_PvMinus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_PvPlus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoPvOff)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private Telerik.WinControls.UI.RadRadioButton radioButton_PvPlus;
        private Telerik.WinControls.UI.RadRadioButton radioButton_IsoPvOff;
        private Telerik.WinControls.UI.RadRadioButton radioButton_IsoWarning;
        private Telerik.WinControls.UI.RadRadioButton radioButton_IsoError;
        private Telerik.WinControls.UI.RadRadioButton radioButton_PvMinus;
    }
}
