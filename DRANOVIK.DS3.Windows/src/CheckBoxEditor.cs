/*
 * Binds a check box to one boolean inverter setting. InitializeEditor wires ToggleStateChanged and
 * the inverter's SettingChanged and loads the current value. SetEditorValue applies inverter
 * values with IsUpdating raised so they are not counted as edits, and UpdateInverter writes
 * IsChecked back while HasChanged is set.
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
    public class CheckBoxEditor : RadCheckBox, IEditorControl, IInverterSettingEditorControl
    {
        /// <summary>
        /// Backing field for HasChanged; write through the property so the colour and
        /// EditorValueChanged follow.
        /// </summary>
        private bool hasChanged = false;

        public event EventHandler EditorValueChanged;

        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Has the MouseEventHandler shape so it can be attached to a mouse event; it ignores its
        /// arguments and raises EditorDoubleClicked only when someone listens.
        /// </summary>
        public void OnMouseEditorDoubleClicked(Object sender, MouseEventArgs e)
        {
            if (EditorDoubleClicked != null)
                EditorDoubleClicked(this, new EditorEventArgs());
        }

        public IInverter Inverter { get; set; }

        public InverterSetting Setting { get; set; }

        /// <summary>
        /// Receives the ViewEditor passed to InitializeEditor, held through the ViewItem type.
        /// </summary>
        public ViewItem ViewItem { get; protected set; }

        public bool HasChanged
        {
            get
            {
                return hasChanged;
            }

            // Light green marks a pending edit and the window colour a clean state; only a true
            // value raises EditorValueChanged.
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

        public bool IsUpdating { get; set; }

        public bool AutoUpdate { get; set; }

        public CheckBoxEditor()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// No constraint applies to a check box; setting is dereferenced only when inverter is
        /// non-null.
        /// </summary>
        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            this.Inverter = inverter;
            this.Setting = setting;
            this.ViewItem = viewEditor;

            // Create a checkstate change even handler.
            this.ToggleStateChanged += OnToggleStateChanged;

            if (this.Inverter != null)
            {
                this.Inverter.SettingChanged += OnSettingChanged;
                // Removes the inverter subscription when the control is disposed so the inverter
                // stops calling into it.
                this.Disposed += (s, args) => this.Inverter.SettingChanged -= OnSettingChanged;

                object settingValue = this.Inverter.GetSettingValueValue(this.Setting.ID);
                if (settingValue != null)
                {
                    // setChanged false loads the inverter's current value without marking a
                    // pending edit.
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
                HasChanged = setChanged;
                // Convert.ToBoolean maps numeric zero to false and any other number to true; a
                // string must read True or False, otherwise it throws FormatException.
                this.IsChecked = Convert.ToBoolean(value);
                IsUpdating = false;
            }
            else
            {
                // A null value only paints the control red; IsChecked and HasChanged stay as they
                // were.
                this.BackColor = System.Drawing.Color.Red;
            }
        }

        public object GetEditorValue()
        {
            // Returns IsChecked as a boxed bool, which UpdateInverter sends as the new setting
            // value.
            return this.IsChecked;
        }

        public string CommandInfo { get; set; }

        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            // Ignores other settings and marshals a matching change to the UI thread with a
            // blocking Invoke, keeping the event's SetChanged flag.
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

        /// <summary>
        /// Fires for clicks and for code changes alike; IsUpdating filters out the ones
        /// SetEditorValue causes.
        /// </summary>
        protected virtual void OnToggleStateChanged(object sender, EventArgs e)
        {
            if (!this.IsUpdating)
                this.HasChanged = true;
        }

        /// <summary>
        /// This method is used to send an update to the inverter if the HasChanged has been
        /// set and the Setting has been initialized.
        /// </summary>
        public virtual void UpdateInverter()
        {
            // Sends only with an attached inverter and a pending edit; HasChanged stays set until
            // a later SetEditorValue clears it.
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
