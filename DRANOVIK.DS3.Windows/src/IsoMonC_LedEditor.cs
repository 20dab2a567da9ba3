/*
 * Shows two bits of a byte-valued inverter setting as LED images and offers no way to edit them.
 * InitializeEditorInternal tags the two picture boxes with option IDs, captions any matching
 * controls and loads the current value. SetEditorValue then picks each picture box's image from
 * IL_Leds by the bit at its option's position.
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
    public class IsoMonC_LedEditor : BaseEditorUserControl
    {
        #region Designer Stuff
        private IContainer components = null;
        /// <summary>
        /// Index 0 is shown for a clear bit and index 1 for a set bit. This class never selects the
        /// third image.
        /// </summary>
        private System.Windows.Forms.ImageList IL_Leds;
        private System.Windows.Forms.PictureBox ledBit3;
        private System.Windows.Forms.PictureBox ledBit5;

        public IsoMonC_LedEditor()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            InitializeComponent();
        }

        protected override void InitializeEditorInternal()
        {
            // Asociación de la etiqueta al objeto correspondiente en la lista de opciones
            ledBit5.Tag = "bit5";       // Parpadeo LED RUN
            ledBit3.Tag = "bit3";       // LED RUN encendido

            // Localizar controles
            foreach (ViewItemOption option in ViewEditor.Options)
            {
                // Matching depends on the tags assigned just above, because the designer leaves
                // them empty.
                var radControl = this.FindControlByTag(option.ID);
                if (radControl != null)
                    radControl.Text = option.Resources.GetTextByCurrentCulture();
            }

            // Indicar en qué parámetro está el editor y según éste igualar el valor del editor.
            if (Inverter != null)
            {
                Inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(OnSettingChanged);
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;
                // setChanged false keeps the initial load from marking the editor as edited. With
                // no Inverter, the picture boxes stay blank.
                var settingValue = Inverter.GetSettingValueValue(Setting.ID);
                if (settingValue != null)
                    this.SetEditorValue(settingValue, false);
            }
        }

        /// <summary>
        /// A null value paints the control red and keeps the previous images. Otherwise the value
        /// must be a boxed byte for the cast below.
        /// </summary>
        public override void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                IsUpdating = true;
                this.HasChanged = setChanged;
                this.ValueTyped = (byte)value;
                foreach (ViewItemOption option in ViewEditor.Options)
                {
                    var ledImage = this.FindControlByTag<PictureBox>(option.ID);
                    if (ledImage != null)
                    {
                        var settingOption = Setting.Options.FindByID(option.ID);
                        int dataValue = ValueTyped;
                        int position = Convert.ToInt32(settingOption.GetValue());
                        // The shift and mask yield only 0 or 1. Example: for 0x28 with positions 3
                        // and 5, both bits are set, so both boxes show image 1; for 0x08, the
                        // bit-5 box drops to image 0.
                        ledImage.Image = IL_Leds.Images[((dataValue >> position) & 1)];
                    }
                }
                IsUpdating = false;
            }
            else
                this.BackColor = Color.Red;
            }

        /// <summary>
        /// Convert.ToByte throws if Value holds a number outside 0 to 255.
        /// </summary>
        private byte ValueTyped
            {
            get { return Convert.ToByte(Value); }
            set { Value = value; }
            }

        private delegate void SetValueDelegate(object value, bool setChanged);

        /// <summary>
        /// Here components owns IL_Leds, so disposing also releases the image list.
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
        /// The three images are loaded from the embedded IL_Leds.ImageStream resource; SetKeyName
        /// only labels them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IsoMonC_LedEditor));
            this.IL_Leds = new System.Windows.Forms.ImageList(this.components);
            this.ledBit3 = new System.Windows.Forms.PictureBox();
            this.ledBit5 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ledBit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledBit5)).BeginInit();
            this.SuspendLayout();
            // 
            // IL_Leds
            // 
            this.IL_Leds.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IL_Leds.ImageStream")));
            this.IL_Leds.TransparentColor = System.Drawing.Color.Transparent;
            this.IL_Leds.Images.SetKeyName(0, "nav_plain_green.png");
            this.IL_Leds.Images.SetKeyName(1, "nav_plain_red.png");
            this.IL_Leds.Images.SetKeyName(2, "nav_plain_blue.png");
            // 
            // ledBit3
            // 
            this.ledBit3.Location = new System.Drawing.Point(3, 105);
            this.ledBit3.Name = "ledBit3";
            this.ledBit3.Size = new System.Drawing.Size(16, 16);
            this.ledBit3.TabIndex = 8;
            this.ledBit3.TabStop = false;
            this.ledBit3.Tag = "";
            // 
            // ledBit5
            // 
            this.ledBit5.Location = new System.Drawing.Point(3, 83);
            this.ledBit5.Name = "ledBit5";
            this.ledBit5.Size = new System.Drawing.Size(16, 16);
            this.ledBit5.TabIndex = 7;
            this.ledBit5.TabStop = false;
            this.ledBit5.Tag = "";
            // 
            // IsoMonC_LedEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ledBit3);
            this.Controls.Add(this.ledBit5);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "IsoMonC_LedEditor";
            this.Size = new System.Drawing.Size(24, 126);
            ((System.ComponentModel.ISupportInitialize)(this.ledBit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledBit5)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        }
}
