/*
 * Shows one byte-sized inverter setting as a group of option buttons and writes user choices back
 * into that byte. Each button's Tag holds an option ID, which links it to a view option for its
 * caption and to an inverter setting option for its meaning. An option read as a whole value is
 * checked only when the byte equals its value. Any other option gives a bit index, and its button
 * shows and toggles that bit. SetEditorValue pushes the byte into the buttons with IsUpdating
 * raised, so the toggle handler does not echo those changes back.
 */
using System;
using System.Windows.Forms;

using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;

using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows
{
    public partial class IsoMonC_Editor : BaseEditorUserControl
    {
        /// <summary>
        /// Double buffering is switched on before the child controls are built.
        /// </summary>
        public IsoMonC_Editor()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            InitializeComponent();
        }

        protected override void InitializeEditorInternal()
        {
            // The designer leaves the Tags empty, so the option IDs are set here; both tag lookups
            // depend on them.
            radioButton_IsoWarning.Tag = "IsoWarning";
            radioButton_IsoError.Tag = "IsoError";
            radioButton_IsoPvOff.Tag = "IsoPvOff";
            radioButton_PvPlus.Tag = "PvPlus";
            radioButton_PvMinus.Tag = "PvMinus";

            foreach (ViewItemOption option in ViewEditor.Options)
            {
                Control c = FindControlByTag(option.ID);
                if (c != null)
                {
                    c.Text = option.Resources.GetTextByCurrentCulture();
                }
            }

            // The current value is loaded with setChanged false, so opening the editor does not
            // mark it as changed.
            if (Inverter != null)
            {
                Inverter.SettingChanged += OnSettingChanged;
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;
                object settingValue = Inverter.GetSettingValueValue(Setting.ID);
                if (settingValue != null)
                {
                    SetEditorValue(settingValue, false);
                }
            }
        }

        private InverterSettingOption FindSettingOptionByControl(Control control)
        {
            // A control whose Tag is not a string gives null.
            if (control.Tag is string)
            {
                return Setting.Options.FindByID((string)control.Tag);
            }
            return null;
        }

        public override void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                // While IsUpdating is true, setting IsChecked below fires the toggle handler, but
                // the handler ignores it.
                IsUpdating = true;
                HasChanged = setChanged;
                // The cast unboxes, so value must be a boxed byte.
                ValueTyped = (byte)value;

                foreach (ViewItemOption option in ViewEditor.Options)
                {
                    RadToggleButton r = FindControlByTag<RadToggleButton>(option.ID);
                    if (r != null)
                    {
                        InverterSettingOption itemOption = Setting.Options.FindByID(option.ID);

                        short itemOptionValue = System.Convert.ToInt16(itemOption.GetValue());

                        InverterSettingOption controlOption = FindSettingOptionByControl(r);

                        bool bitFlag;
                        if (controlOption.Interpretation == InverterSettingOptionInterpretation.Value)
                        {
                            bitFlag = (System.Convert.ToByte(value) == System.Convert.ToByte(itemOption.GetValue()));
                        }
                        else
                        {
                            // The option value is a bit index: with a byte of 24 (0x18) and index
                            // 4, (24 >> 4) & 1 is 1, so the button is checked.
                            bitFlag = ((ValueTyped >> itemOptionValue) & 1) == 1;
                        }

                        r.IsChecked = bitFlag;
                    }
                }

                IsUpdating = false;
            }
            else
            {
                // A null value is not applied; the red background flags it instead.
                this.BackColor = System.Drawing.Color.Red;
            }
        }

        private byte ValueTyped
        {
            get
            {
                // Reads the base Value as a byte.
                return System.Convert.ToByte(Value);
            }
            set
            {
                Value = value;
            }
        }

        private void RadToggleButton_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!IsUpdating)
            {
                HasChanged = true;

                var control = (RadToggleButton)sender;

                InverterSettingOption controlOption = FindSettingOptionByControl(control);

                // A whole-value option replaces the entire byte, and a bit option changes only its
                // own bit.
                if (controlOption.Interpretation == InverterSettingOptionInterpretation.Value)
                {
                    //gewählte Option in den ValueTyped speichern
                    if (args.ToggleState == ToggleState.On)
                    {
                        ValueTyped = System.Convert.ToByte(controlOption.GetValue());
                    }
                }
                else
                {
                    //gewählte Option (gecheckt) in den ValueTyped speichern
                    byte x = System.Convert.ToByte(controlOption.GetValue());

                    if (args.ToggleState == ToggleState.On)
                    {
                        // With a byte of 0x01 and bit 3, turning the button on gives 0x09; turning
                        // it off takes it back to 0x01.
                        ValueTyped |= (byte)(1 << x);
                    }
                    else
                    {
                        ValueTyped &= (byte)~(1 << x);
                    }
                }

                // Listeners are told only after the byte has been updated.
                OnEditorValueChanged(EventArgs.Empty);
            }
        }

        private delegate void SetValueDelegate(object value, bool setChanged);
    }
}
