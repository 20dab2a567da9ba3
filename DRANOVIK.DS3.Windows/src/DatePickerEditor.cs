/*
 * Date editor bound to one inverter setting. InitializeEditor stores the inverter, setting and
 * view editor, reads the current value, and subscribes to the inverter's SettingChanged event.
 * Later changes then flow into SetEditorValue, marshalled onto the UI thread when needed. User
 * edits raise ValueChanged, which sets HasChanged and raises EditorValueChanged, while IsUpdating
 * keeps programmatic updates from counting as edits. HasChanged also drives the background colour,
 * and UpdateInverter writes the value back only while it is set.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Views;

using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    public class DatePickerEditor : RadDateTimePicker, IEditorControl, IInverterSettingEditorControl
    {
        #region Editor events

        public event EventHandler EditorValueChanged;

        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Ignores the mouse details and raises EditorDoubleClicked with fresh empty arguments when
        /// anyone is subscribed.
        /// </summary>
        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
        {
            if (EditorDoubleClicked != null)
                EditorDoubleClicked(this, new EditorEventArgs());
        }

        #endregion

        #region Constructors

        public DatePickerEditor()
        {
            // These styles draw through an off-screen buffer to reduce flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);             
            UpdateStyles(); 

            this.Width = 100;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Setting must not be null because its Constraint is read at once; a null inverter leaves
        /// the editor unbound, with no subscription, no initial value and no write-back.
        /// </summary>
        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            Inverter = inverter;
            Setting = setting;
            ViewEditor = viewEditor;

            var constraint = Setting.Constraint as StringLengthConstraint;
            this.ValueChanged += OnValueChanged;

            if (Inverter != null)
            {
                // hook on setting changed event
                Inverter.SettingChanged += OnSettingChanged;
                // Unsubscribing on disposal keeps the inverter's event from holding and calling
                // into a disposed control; the lambda uses the inverter parameter passed in here.
                Disposed += (s, args) => inverter.SettingChanged -= OnSettingChanged;

                //set the short date format and apply proper calendar size
                this.Format = DateTimePickerFormat.Short;
                this.DateTimePickerElement.CalendarSize = new System.Drawing.Size(200, 180);

                // read the setting from the inverter
                var value = Inverter.GetSettingValueValue(Setting.ID);
                // A null value here leaves the picker at its default value and colour.
                if (value != null)
                    SetEditorValue(value, false);
            }            
        }

        public virtual void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public void SetEditorValue(object value, bool setChanged)
        {
            // prevent OnValueChanged from marking the value as changed while updating
            IsUpdating = true;
            // A non-null value must be a boxed DateTime, or the cast below throws
            // InvalidCastException.
            if (value != null)
            {
                //retrieve date time object of current value of inverter
                DateTime dtValue = (DateTime)value;

                // HasChanged is assigned before the colour below because its setter resets
                // BackColor to green or the window colour, so the red warning has to come after
                // it.
                HasChanged = setChanged;
                
                //if value is not after the year 2000 then show current time instead
                if (dtValue > new DateTime(2000, 1, 1))
                {
                    Value = dtValue;
                }
                else
                {
                    Value = DateTime.Now;
                    this.BackColor = Color.Red;
                }
            }
            else
            {
                // A null value leaves HasChanged as it was, replaces the old date with the current
                // time and shows it in red.
                Value = DateTime.Now;
                this.BackColor = Color.Red;
            }

            IsUpdating = false;
        }

        public object GetEditorValue()
        {
            // Returns the boxed picker Value, which is what UpdateInverter sends.
            return Value;
        }

        public string CommandInfo { get; set; }

        #endregion Methods

        #region Event handlers

        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {            
            // Only events for this editor's own setting ID are handled; all others are ignored.
            if (e.Setting.IsIDEqual(Setting.ID))
            {
                if (InvokeRequired)
                {
                    // create the delegate
                    SetValueDelegate del = SetEditorValue;

                    // Invoke runs SetEditorValue on the control's UI thread and blocks the raising
                    // thread until it finishes.
                    Invoke(del, new object[] {e.NewValue, e.SetChanged });                    
                }
                else
                    SetEditorValue(e.NewValue, e.SetChanged);
            }
        }

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            // Changes made inside SetEditorValue are ignored here; any other change counts as a
            // user edit.
            if (!IsUpdating)
            {
                HasChanged = true;

                if (EditorValueChanged != null)
                    EditorValueChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Update inverter

        public virtual void UpdateInverter()
        {
            // Nothing is written without an inverter, or without an edit since the last value set
            // with setChanged false.
            if (Inverter != null && HasChanged)
            {
                Inverter.UpdateSetting(Setting.ID, GetEditorValue());
            }
        }

        #endregion

        #region InverterSetting accessor

        public IInverter Inverter { get; set; }

        public InverterSetting Setting { get; set; }
        #endregion

        #region ViewEditor accessor

        public ViewEditor ViewEditor { get; protected set; }

        #endregion

        #region HasChanged accessor

        private bool hasChanged;
        public bool HasChanged
        {
            get { return hasChanged; }
            // Setting true turns the background light green and setting false restores the window
            // colour, so any colour set earlier is replaced.
            protected set { hasChanged = value; this.BackColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window); }
        }

        #endregion HasChanged accessor

        #region IsUpdating accessor

        public bool IsUpdating { get; set; }

        #endregion

        #region AutoUpdate accessor

        public bool AutoUpdate { get; set; }

        #endregion

        /// <summary>
        /// Has the same signature as SetEditorValue so that method can be passed to Invoke.
        /// </summary>
        private delegate void SetValueDelegate(object value, bool setChanged);

    }
}
