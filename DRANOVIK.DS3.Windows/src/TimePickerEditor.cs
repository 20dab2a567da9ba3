/*
 * Binds a time-only picker to one inverter setting holding a DateTime. A matching inverter change
 * is handed to a new thread that calls SetEditorValue, which posts itself back to the UI thread
 * with BeginInvoke, so the inverter's event never waits for the control. Only the hour, minute and
 * second of an incoming value are kept. User edits set HasChanged and raise EditorValueChanged
 * from OnValueChanged, and UpdateInverter sends the picker's DateTime back.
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
    public class TimePickerEditor : RadDateTimePicker, IEditorControl, IInverterSettingEditorControl
    {
        private bool hasChanged = false;

        public event EventHandler EditorValueChanged;

        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Has the MouseEventHandler shape so it can be attached to a mouse event; raises
        /// EditorDoubleClicked only when someone listens.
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

            // Only recolours the control; EditorValueChanged is raised by OnValueChanged instead.
            protected set
            {
                hasChanged = value;

                if (value)
                    this.BackColor = System.Drawing.Color.LightGreen;
                else
                    this.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
            }
        }

        public bool IsUpdating { get; set; }

        public bool AutoUpdate { get; set; }

        public TimePickerEditor()
        {
            // Double-buffered user painting with a fixed starting width of 100 pixels.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            this.Width = 100;
        }

        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            this.Inverter = inverter;
            this.Setting = setting;
            this.ViewEditor = viewEditor;

            // Get the string length.
            StringLengthConstraint constraint = this.Setting.Constraint as StringLengthConstraint;

            // Subscribed before the initial load; IsUpdating keeps that load from counting as an
            // edit.
            this.ValueChanged += OnValueChanged;
            if (this.Inverter != null)
            {
                this.Inverter.SettingChanged += OnSettingChanged;
                this.Disposed += (s, args) => this.Inverter.SettingChanged -= OnSettingChanged;
                // Time format and up/down buttons are set only on this path, so an editor without
                // an inverter keeps the picker's default format.
                this.Format = System.Windows.Forms.DateTimePickerFormat.Time;
                this.ShowUpDown = true;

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
        /// Single-argument overload that fits ParameterizedThreadStart; it passes setChanged false,
        /// so values arriving through it never mark a pending edit.
        /// </summary>
        public void SetEditorValue(object value)
        {
            this.SetEditorValue(value, false);
        }
        /// <summary>
        /// This method is used for thread safe setting of a value so that the
        /// HasChanged only gets turned on when the value has been manually changed
        /// after the initial value was set.
        /// </summary>
        public void SetEditorValue(object value, bool setChanged)
        {
            // Off the UI thread the call re-posts itself asynchronously and returns at once; the
            // work runs when the UI thread processes the queued call.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetValueDelegate(SetEditorValue), value, setChanged);
                return;
            }

            if (value != null)
            {
                IsUpdating = true;
                HasChanged = setChanged;

                // value must be a DateTime or the unboxing cast throws InvalidCastException; the
                // date is replaced by a fixed day and milliseconds are dropped, so 14:05:30.250
                // becomes 14:05:30.
                this.Value = new DateTime(2010, 1, 1, ((DateTime)value).Hour, ((DateTime)value).Minute, ((DateTime)value).Second);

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
            // Returns the full DateTime, including the fixed date that SetEditorValue applies.
            return this.Value;
        }

        public string CommandInfo { get; set; }

        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            // For a matching setting, starts a thread that carries the caller's culture and UI
            // culture and passes e.NewValue to the single-argument SetEditorValue; e.SetChanged is
            // not used, and the handler returns before the picker changes.
            if (e.Setting.IsIDEqual(this.Setting.ID) && e.Setting.IsIDEqual(this.Setting.ID))
            {
                System.Threading.Thread thread = new System.Threading.Thread(SetEditorValue)
                {
                    CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture,
                    CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture
                };

                thread.Start(e.NewValue);
            }
        }

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            // Raises EditorValueChanged on every user edit, not only the first.
            if (!this.IsUpdating)
            {
                this.HasChanged = true;

                if (EditorValueChanged != null)
                    EditorValueChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// This method is used to send an update to the inverter if the HasChanged has been
        /// set and the Setting has been initialized.
        /// </summary>
        public virtual void UpdateInverter()
        {
            // Sends only with an attached inverter and a pending edit; HasChanged stays set after
            // sending.
            if (this.Inverter != null && this.HasChanged)
            {
                this.Inverter.UpdateSetting(this.Setting.ID, this.GetEditorValue());
            }
        }

        /// <summary>
        /// Shape of the two-argument SetEditorValue, used with BeginInvoke.
        /// </summary>
        private delegate void SetValueDelegate(object value, bool setChanged);
    }
}
