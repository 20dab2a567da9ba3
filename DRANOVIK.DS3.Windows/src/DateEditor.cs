/*
 * A text box shows one inverter date setting as day.month.year, turns light green once the user
 * edits it, and sends its text back to the inverter on request. InitializeEditor binds the
 * inverter, setting and view editor, applies a length limit and subscribes to the inverter's
 * SettingChanged event before loading the current value. Values from the inverter go through
 * SetEditorValue, which raises IsUpdating so OnTextChanged ignores the resulting text change. User
 * typing instead sets HasChanged and raises EditorValueChanged, and UpdateInverter sends the text
 * only while HasChanged is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Views;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    public class DateEditor : RadTextBox, IEditorControl, IInverterSettingEditorControl
    {
        public event EventHandler EditorValueChanged;
        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Raises EditorDoubleClicked with this editor as sender; the mouse arguments are not
        /// passed on.
        /// </summary>
        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
        {
            EditorDoubleClicked?.Invoke(this, new EditorEventArgs());
        }

        public virtual void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }
        
        public IInverter Inverter { get; set; }
        public InverterSetting Setting { get; set; }
        public ViewEditor ViewEditor { get; protected set; }

        /// <summary>
        /// The setter repaints on every assignment, so the background always matches the flag:
        /// light green when set, the system Window colour when cleared.
        /// </summary>
        public bool HasChanged
        {
            get { return hasChanged; }
            protected set 
            {
                hasChanged = value;
                BackColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
            }
        }
        bool hasChanged;

        public bool AutoUpdate { get; set; }

        public bool IsUpdating { get; set; }

        public DateEditor()
        {
            // User painting with double buffering makes WinForms draw the control off-screen
            // first, which cuts flicker when the colour changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        public void InitializeEditor (IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            Inverter = inverter;
            Setting = setting;
            ViewEditor = viewEditor;

            // Only a StringLengthConstraint limits input; any other constraint leaves MaxLength at
            // its default.
            StringLengthConstraint constraint = Setting.Constraint as StringLengthConstraint;
            if (constraint != null)
                MaxLength = constraint.Maximum;
            // Attached before the initial value is set; IsUpdating keeps a loaded value from
            // counting as an edit.
            TextChanged += new EventHandler(OnTextChanged);

            if (Inverter != null)
            {
                Inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(OnSettingChanged);
                // Removing the handler on dispose stops the inverter from calling into a disposed
                // control.
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;
                var value = Inverter.GetSettingValueValue(Setting.ID);
                // A null value leaves the box empty and its colour untouched; a loaded value is
                // passed with setChanged false, so it is not marked as an edit.
                if (value != null)
                    SetEditorValue(value, false);
            }
        }

        /// <summary>
        /// The value is cast to DateTime, so any other type throws InvalidCastException. Parts are
        /// not zero-padded: day 5 and month 3 give "5.3." followed by the year. A null value paints
        /// the box red but keeps the current text and HasChanged.
        /// </summary>
        public void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                HasChanged = setChanged;
                IsUpdating = true;
                Text = string.Format("{0}.{1}.{2}", ((DateTime)value).Day, ((DateTime)value).Month, ((DateTime)value).Year);
                IsUpdating = false;
            }
            else
                BackColor = Color.Red;
        }

        /// <summary>
        /// Returns the raw text, not a DateTime, so the inverter receives whatever the box holds.
        /// </summary>
        public object GetEditorValue()
        {
            return Text;
        }
        public string CommandInfo { get; set; }

        /// <summary>
        /// Events for other setting IDs are ignored. When raised off the UI thread, the update is
        /// marshalled with Invoke, because a control may only be changed on the thread that created
        /// it.
        /// </summary>
        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            if (e.Setting.IsIDEqual(Setting.ID))
            {
                if (InvokeRequired)
                    Invoke(new SetValueDelegate(SetEditorValue), new object[] { e.NewValue, e.SetChanged });
                else
                    SetEditorValue(e.NewValue, e.SetChanged);
            }
        }

        protected virtual void OnTextChanged(object sender, EventArgs e)
        {
            if (IsUpdating)
                return;
            HasChanged = true;
            if (EditorValueChanged != null)
                EditorValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Does nothing without an inverter or an edit; HasChanged is not cleared here.
        /// </summary>
        public virtual void UpdateInverter()
        {
            if (Inverter != null && HasChanged)
                Inverter.UpdateSetting(Setting.ID, GetEditorValue());
        }

        private delegate void SetValueDelegate(object value, bool setChanged);
    }
}
