/*
 * Edits one byte-valued inverter setting through a checkbox and two radio buttons, each tied to
 * one bit through the tags bit0, bit1 and bit2. InitializeEditorInternal captions the controls
 * from the view options and loads the inverter's current value. SetEditorValue copies the byte's
 * bits onto the controls under IsUpdating. RadToggleButton_ToggleStateChanged writes user clicks
 * back into Value one bit at a time and raises the change event.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRANOVIK.DS3.Windows
{
    public class IsoMonB_StartupEditor : BaseEditorUserControl
    {
        #region Designer Stuff
        private IContainer components = null;

        private Telerik.WinControls.UI.RadCheckBox checkBox_IsoMonRunningEna;
        private System.Windows.Forms.Panel panel2;
        private Telerik.WinControls.UI.RadRadioButton radioButton_IsoMonRunningWarning;
        private Telerik.WinControls.UI.RadRadioButton radioButton_IsoMonRunningError;

        public IsoMonB_StartupEditor()
        {
            // User paint with double buffering avoids flicker as the child controls repaint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            InitializeComponent();
        }

        protected override void InitializeEditorInternal()
        {
            // Asociación de la etiqueta al objeto correspondiente en la lista de opciones
            checkBox_IsoMonRunningEna.Tag = "bit0";          // Activa monitorización en el arranque
            radioButton_IsoMonRunningError.Tag = "bit1";     // Activada:Error   Desactivada:Warning
            radioButton_IsoMonRunningWarning.Tag = "bit2";   // Activada:Warning   Desactivada:Error

            // Localizar controles
            foreach (ViewItemOption option in ViewEditor.Options)
            {
                // Depends on the tags assigned above, since the designer's tags are empty. A
                // control whose tag matches an option ID shows that option's current-culture text.
                var radControl = this.FindControlByTag(option.ID);
                if (radControl != null)
                    radControl.Text = option.Resources.GetTextByCurrentCulture();
            }

            // Indicar en qué parámetro está el editor y según éste igualar el valor del editor.
            if (Inverter != null)
            {
                Inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(OnSettingChanged);
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;
                // Applied with setChanged false, so the initial load does not count as an edit.
                // Without an Inverter the controls stay unchecked.
                var settingValue = Inverter.GetSettingValueValue(Setting.ID);
                if (settingValue != null)
                    this.SetEditorValue(settingValue, false);
            }
        }

        private InverterSettingOption FindSettingOptionByControl(Control control)
        {
            // Returns null when Tag is not a string. Otherwise it returns the option whose value
            // gives the bit position.
            return (control.Tag is string ? Setting.Options.FindByID((string)control.Tag) : null);
        }

        /// <summary>
        /// On null, only the background turns red and the toggles keep their state. A non-null
        /// value must be a boxed byte, or the cast throws.
        /// </summary>
        public override void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                // Holding IsUpdating keeps the handler from reading the IsChecked changes below as
                // user edits.
                IsUpdating = true;
                this.ValueTyped = (Byte)value;
                this.HasChanged = setChanged;
                foreach (ViewItemOption option in ViewEditor.Options)
                {
                    var lb = this.FindControlByTag<Telerik.WinControls.UI.RadToggleButton>(option.ID);
                    if (lb != null)
                    {
                        var settingOption = Setting.Options.FindByID(option.ID);
                        // Example: for 0x03 with positions 0, 1 and 2, bits 0 and 1 are set, so
                        // the checkbox and the error button are checked; (0x03>>2)&1 = 0 leaves
                        // warning clear.
                        lb.IsChecked = (((ValueTyped >> Convert.ToInt32(settingOption.GetValue())) & 1) == 1);
                    }
                }
                IsUpdating = false;
            }
            else
                this.BackColor = Color.Red;
        }

        /// <summary>
        /// Byte view of the base Value. Convert.ToByte throws for numbers outside 0 to 255.
        /// </summary>
        private byte ValueTyped
        {
            get { return Convert.ToByte(Value); }
            set { Value = value; }
        }

        private delegate void SetValueDelegate(object value, bool setChanged);

        private void RadToggleButton_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Placed ahead of the IsUpdating check so the radio buttons' enabled state also
            // follows values loaded by SetEditorValue.
            radioButton_IsoMonRunningError.Enabled = checkBox_IsoMonRunningEna.IsChecked;
            radioButton_IsoMonRunningWarning.Enabled = checkBox_IsoMonRunningEna.IsChecked;
            if (!IsUpdating)
            {
                HasChanged = true;
                var radToggleButton = (Telerik.WinControls.UI.RadToggleButton)sender;
                // Only the sender's bit changes. Example: setting position 2 on 0x03 gives 0x07,
                // and clearing position 1 then gives 0x05.
                int bitPosition = Convert.ToInt32(FindSettingOptionByControl(radToggleButton).GetValue());
                if (radToggleButton.IsChecked)
                    ValueTyped |= (byte)(1 << bitPosition);
                else
                    ValueTyped &= (byte)(~(1 << bitPosition));
                // Fired after Value is updated, so handlers see the new byte.
                OnEditorValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// This class never assigns components, so the base call does the disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the checkbox sits above panel2, which holds both radio buttons. Every
        /// toggle uses the same state-changed handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox_IsoMonRunningEna = new Telerik.WinControls.UI.RadCheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton_IsoMonRunningWarning = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButton_IsoMonRunningError = new Telerik.WinControls.UI.RadRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox_IsoMonRunningEna)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoMonRunningWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoMonRunningError)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox_IsoMonRunningEna
            // 
            this.checkBox_IsoMonRunningEna.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_IsoMonRunningEna.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.checkBox_IsoMonRunningEna.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBox_IsoMonRunningEna.IsChecked = false;
            this.checkBox_IsoMonRunningEna.Location = new System.Drawing.Point(3, 3);
            this.checkBox_IsoMonRunningEna.Name = "checkBox_IsoMonRunningEna";
            this.checkBox_IsoMonRunningEna.Size = new System.Drawing.Size(39, 17);
            this.checkBox_IsoMonRunningEna.TabIndex = 3;
            this.checkBox_IsoMonRunningEna.Tag = "";
            this.checkBox_IsoMonRunningEna.Text = "bit5";
            this.checkBox_IsoMonRunningEna.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox_IsoMonRunningEna.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.checkBox_IsoMonRunningEna.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            this.checkBox_IsoMonRunningEna.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButton_ToggleStateChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton_IsoMonRunningWarning);
            this.panel2.Controls.Add(this.radioButton_IsoMonRunningError);
            this.panel2.Location = new System.Drawing.Point(0, 26);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(140, 44);
            this.panel2.TabIndex = 8;
            this.panel2.Tag = "";
            // 
            // radioButton_IsoMonRunningWarning
            // 
            this.radioButton_IsoMonRunningWarning.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.radioButton_IsoMonRunningWarning.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoMonRunningWarning.IsChecked = false;
            this.radioButton_IsoMonRunningWarning.Location = new System.Drawing.Point(3, 25);
            this.radioButton_IsoMonRunningWarning.Name = "radioButton_IsoMonRunningWarning";
            this.radioButton_IsoMonRunningWarning.RadioCheckAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoMonRunningWarning.Size = new System.Drawing.Size(41, 16);
            this.radioButton_IsoMonRunningWarning.TabIndex = 6;
            this.radioButton_IsoMonRunningWarning.Tag = "";
            this.radioButton_IsoMonRunningWarning.Text = "bit 7";
            this.radioButton_IsoMonRunningWarning.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_IsoMonRunningWarning.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButton_IsoMonRunningWarning.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radioButton_IsoMonRunningWarning.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButton_ToggleStateChanged);
            // 
            // radioButton_IsoMonRunningError
            // 
            this.radioButton_IsoMonRunningError.DisplayStyle = Telerik.WinControls.DisplayStyle.ImageAndText;
            this.radioButton_IsoMonRunningError.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoMonRunningError.IsChecked = false;
            this.radioButton_IsoMonRunningError.Location = new System.Drawing.Point(3, 3);
            this.radioButton_IsoMonRunningError.Name = "radioButton_IsoMonRunningError";
            this.radioButton_IsoMonRunningError.RadioCheckAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton_IsoMonRunningError.Size = new System.Drawing.Size(41, 16);
            this.radioButton_IsoMonRunningError.TabIndex = 7;
            this.radioButton_IsoMonRunningError.Tag = "";
            this.radioButton_IsoMonRunningError.Text = "bit 6";
            this.radioButton_IsoMonRunningError.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_IsoMonRunningError.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radioButton_IsoMonRunningError.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radioButton_IsoMonRunningError.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButton_ToggleStateChanged);
            // 
            // IsoMonB_StartupEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.checkBox_IsoMonRunningEna);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "IsoMonB_RunningEditor";
            this.Size = new System.Drawing.Size(146, 75);
            ((System.ComponentModel.ISupportInitialize)(this.checkBox_IsoMonRunningEna)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoMonRunningWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton_IsoMonRunningError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
