/*
 * Binds a spin editor to one numeric inverter setting, limited to the setting's
 * NumericRangeConstraint or to 0 through 255 when there is none. InitializeEditor stores the
 * inverter and setting, subscribes to the control's ValueChanged and the inverter's
 * SettingChanged, and loads the current value. Values pushed from the inverter pass through
 * SetEditorValue with IsUpdating raised, so only edits made on the control set HasChanged.
 * UpdateInverter later writes the value back while HasChanged is set.
 */
using System;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Views;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    public class ByteRangeEditor : RadSpinEditor, IEditorControl, IInverterSettingEditorControl
    {
        /// <summary>
        /// Backing field for HasChanged; write through the property so the background colour and
        /// EditorValueChanged follow.
        /// </summary>
        private bool hasChanged = false;

        /// <summary>
        /// Raised from the HasChanged setter each time it is set to true, whether by a user edit or
        /// by SetEditorValue with setChanged true.
        /// </summary>
        public event EventHandler EditorValueChanged;

        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Has the MouseEventHandler shape so it can be attached to a mouse event; it ignores
        /// sender and e and raises EditorDoubleClicked with empty EditorEventArgs when anyone
        /// listens.
        /// </summary>
        public void OnMouseEditorDoubleClicked(Object sender, MouseEventArgs e)
        {
            if (EditorDoubleClicked != null)
                EditorDoubleClicked(this, new EditorEventArgs());
        }

        public IInverter Inverter { get; set; }

        public InverterSetting Setting { get; set; }

        public ViewEditor ViewEditor { get; protected set; }

        public bool HasChanged
        {
            get
            {
                return hasChanged;
            }

            // Setting the flag recolours the control: light green while changed, the system window
            // colour when cleared.
            protected set
            {
                hasChanged = value;

                if (value)
                    this.BackColor = System.Drawing.Color.LightGreen;
                else
                    this.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);

                if (value && EditorValueChanged != null)
                    EditorValueChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// While true, ValueChanged events caused by code are not counted as user edits;
        /// SetEditorValue raises it around its own assignment.
        /// </summary>
        public bool IsUpdating { get; set; }

        public bool AutoUpdate { get; set; }

        public ByteRangeEditor()
        {
            // Double-buffered user painting; UpdateStyles applies the new style bits to the
            // control.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// setting must not be null, because its Constraint is read first; inverter may be null, in
        /// which case the range is still set but no inverter events are wired and no value is
        /// loaded.
        /// </summary>
        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            this.Inverter = inverter;
            this.Setting = setting;
            this.ViewEditor = viewEditor;

            NumericRangeConstraint constraint = this.Setting.Constraint as NumericRangeConstraint;
            if (constraint != null)
            {
                this.Maximum = (decimal)constraint.Maximum;
                this.Minimum = (decimal)constraint.Minimum;
            }
            else
            {
                this.Maximum = 255;
                this.Minimum = 0;
            }

            // Subscribed before the initial load; IsUpdating inside SetEditorValue keeps that load
            // from marking the editor as changed.
            this.ValueChanged += OnValueChanged;
            if (this.Inverter != null)
            {
                this.Inverter.SettingChanged += OnSettingChanged;
                // Removes the inverter subscription on disposal so the inverter no longer calls
                // into this control.
                this.Disposed += (s, args) => this.Inverter.SettingChanged -= OnSettingChanged;

                object settingValue = this.Inverter.GetSettingValueValue(this.Setting.ID);
                if (settingValue != null)
                {
                    SetEditorValue(settingValue, false);
                }
            }
        }

        public virtual void SetEnabled(bool enabled)
        {
            this.Enabled = enabled;
        }

        /// <summary>
        /// This method is used for thread safe setting of a value so that the
        /// HasChanged only gets turned on when the value has been manually changed
        /// after the initial value was set.
        /// </summary>
        public void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                IsUpdating = true;
                // Set before the value so the range checks below can still overwrite the colour
                // with red.
                HasChanged = setChanged;

                decimal valueDecimal = Convert.ToDecimal(value);

                // Out-of-range input is clamped and shown in red; with the default range, 300
                // becomes 255 and -4 becomes 0, while HasChanged keeps the setChanged value.
                if (valueDecimal < this.Minimum)
                {
                    this.BackColor = System.Drawing.Color.Red;
                    this.Value = this.Minimum;
                }
                else if (valueDecimal > this.Maximum)
                {
                    this.BackColor = System.Drawing.Color.Red;
                    this.Value = this.Maximum;
                }
                else
                {
                    this.Value = valueDecimal;
                }

                IsUpdating = false;
            }
            else
            {
                // A null value only paints the control red; Value and HasChanged stay as they
                // were.
                this.BackColor = System.Drawing.Color.Red;
            }
        }

        public object GetEditorValue()
        {
            return this.Value;
        }

        public string CommandInfo { get; set; }

        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            // Ignores changes to other settings; a change may arrive off the UI thread, so the
            // update runs on the control's thread through a blocking Invoke, passing the event's
            // SetChanged flag through.
            if (e.Setting.IsIDEqual(this.Setting.ID))
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetValueDelegate(this.SetEditorValue), new object[] { e.NewValue, e.SetChanged });
                }
                else
                {
                    this.SetEditorValue(e.NewValue, e.SetChanged);
                }
            }
        }

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            // Any value change outside SetEditorValue counts as a user edit.
            if (!this.IsUpdating)
                this.HasChanged = true;
        }

        /// <summary>
        /// This method is used to send an update to the inverter if the HasChanged has been
        /// set and the Setting has been initialized.
        /// </summary>
        public virtual void UpdateInverter()
        {
            // HasChanged is not reset here; a later SetEditorValue with setChanged false is what
            // clears it.
            if (this.Inverter != null && this.HasChanged)
            {
                this.Inverter.UpdateSetting(this.Setting.ID, this.GetEditorValue());
            }
        }

        /// <summary>
        /// Matches SetEditorValue so it can be passed to Control.Invoke.
        /// </summary>
        private delegate void SetValueDelegate(object value, bool setChanged);
    }
}
