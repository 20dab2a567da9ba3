/*
 * Edits one byte-valued inverter setting through three toggles, each tied to one bit.
 * InitializeEditorInternal tags the toggles with option IDs, gives them localized captions and
 * loads the current value. SetEditorValue copies the byte's bits onto the toggles under the
 * IsUpdating guard. A user click reaches RadToggleButton_ToggleStateChanged, which sets or clears
 * that toggle's bit in Value and raises the change event.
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
    public class IsoMonB_RunningEditor : BaseEditorUserControl
    {
        #region Designer Stuff
        private IContainer components = null;

        private Telerik.WinControls.UI.RadCheckBox checkBox_IsoMonRunningEna;
        private System.Windows.Forms.Panel panel2;
        private Telerik.WinControls.UI.RadRadioButton radioButton_IsoMonRunningWarning;
        private Telerik.WinControls.UI.RadRadioButton radioButton_IsoMonRunningError;

        public IsoMonB_RunningEditor()
        {
            // Double buffering with user paint keeps the panel from flickering while its children
            // redraw.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            InitializeComponent();
        }

        protected override void InitializeEditorInternal()
        {
            // Asociación de la etiqueta al objeto correspondiente en la lista de opciones
            checkBox_IsoMonRunningEna.Tag = "bit5";          // Activa monitorización en el Modo RUN
            radioButton_IsoMonRunningError.Tag = "bit6";     // Activada:Error   Desactivada:Warning
            radioButton_IsoMonRunningWarning.Tag = "bit7";   // Activada:Warning   Desactivada:Error

            // Localizar controles
            foreach (ViewItemOption option in ViewEditor.Options)
            {
                // The designer leaves every Tag empty, so the tags above must be set before this
                // lookup. Each matching control gets the option's text for the current culture.
                var radControl = this.FindControlByTag(option.ID);
                if (radControl != null)
                    radControl.Text = option.Resources.GetTextByCurrentCulture();
            }

            // Indicar en qué parámetro está el editor y según éste igualar el valor del editor.
            if (Inverter != null)
            {
                Inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(OnSettingChanged);
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;
                // Loaded with setChanged false so a freshly shown editor is not marked as edited.
                // With no Inverter, the toggles keep their unchecked designer state.
                var settingValue = Inverter.GetSettingValueValue(Setting.ID);
                if (settingValue != null)
                    this.SetEditorValue(settingValue, false);
            }
        }

        private InverterSettingOption FindSettingOptionByControl(Control control)
        {
            // The option found by tag supplies the bit position. A control whose Tag is not a
            // string yields null.
            return (control.Tag is string ? Setting.Options.FindByID((string)control.Tag) : null);
        }

        /// <summary>
        /// A null value leaves the toggles as they are and paints the panel red. Any other value
        /// must be a boxed byte, or the unboxing cast throws InvalidCastException.
        /// </summary>
        public override void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                // Stops the toggle handler from treating the IsChecked changes below as user edits
                // and writing them back into Value.
                IsUpdating = true;
                this.HasChanged = setChanged;
                this.ValueTyped = (byte)value;
                foreach (ViewItemOption option in ViewEditor.Options)
                {
                    var lb = this.FindControlByTag<Telerik.WinControls.UI.RadToggleButton>(option.ID);
                    if (lb != null)
                    {
                        var settingOption = Setting.Options.FindByID(option.ID);
                        // The option's value is the shift count. Example: for 0x60 with positions
                        // 5, 6 and 7, (0x60>>5)&1 = 1 and (0x60>>6)&1 = 1 check the checkbox and
                        // the error button, while (0x60>>7)&1 = 0 leaves warning unchecked.
                        lb.IsChecked = (((ValueTyped >> Convert.ToInt32(settingOption.GetValue())) & 1) == 1);
                    }
                }
                IsUpdating = false;
            }
            else
                this.BackColor = Color.Red;
        }

        /// <summary>
        /// Typed view of the base Value. Convert.ToByte throws if Value holds a number outside 0 to
        /// 255.
        /// </summary>
        private byte ValueTyped
        {
            get { return Convert.ToByte(Value); }
            set { Value = value; }
        }

        private delegate void SetValueDelegate(object value, bool setChanged);

        private void RadToggleButton_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Runs before the IsUpdating check, so the radio buttons follow the checkbox on load
            // as well as on clicks.
            radioButton_IsoMonRunningError.Enabled = checkBox_IsoMonRunningEna.IsChecked;
            radioButton_IsoMonRunningWarning.Enabled = checkBox_IsoMonRunningEna.IsChecked;
            if (!IsUpdating)
            {
                HasChanged = true;
                var radToggleButton = (Telerik.WinControls.UI.RadToggleButton)sender;
                // Each call edits only the sender's bit. Example: clearing position 6 on 0x60
                // gives 0x60 & ~0x40 = 0x20, and setting position 7 then gives 0xA0.
                int bitPosition = Convert.ToInt32(FindSettingOptionByControl(radToggleButton).GetValue());
                if (radToggleButton.IsChecked)
                    ValueTyped |= (byte)(1 << bitPosition);
                else
                    ValueTyped &= (byte)(~(1 << bitPosition));
                // Raised only after Value holds the new byte, so listeners read the updated
                // setting.
                OnEditorValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// components is never assigned in this class, so only the base disposal does work here.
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
        /// Designer layout puts the checkbox on top and the two radio buttons in panel2 below it.
        /// All three share one ToggleStateChanged handler.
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
            // IsoMonB_RunningEditor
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
