/*
 * Binds a spin editor to one decimal inverter setting, with the arrows hidden and seven decimal
 * places. Range setup, loading and inverter change handling follow InitializeEditor,
 * SetEditorValue and OnSettingChanged. Edits can also be sent at once: when AutoUpdate is on,
 * releasing the mouse or leaving the control calls SendUpdatedValue, which writes the value to the
 * inverter and clears HasChanged. UpdateInverter remains for sending later, and Deserialize lets
 * the control take property values from an XML node.
 */
using System;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities.Xml;
using System.Xml;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    public class S32F20RangeEditor : RadSpinEditor, IEditorControl, IInverterSettingEditorControl, IXmlDeserializable
    {
        /// <summary>
        /// Backing field for HasChanged; SendUpdatedValue reads it directly, other code writes
        /// through the property.
        /// </summary>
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

        /// <summary>
        /// When true, SendUpdatedValue pushes edits on mouse release and on leaving the control
        /// instead of waiting for UpdateInverter.
        /// </summary>
        public bool AutoUpdate { get; set; }

        public S32F20RangeEditor()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// setting must not be null, since its Constraint is read before the inverter check.
        /// </summary>
        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            this.Inverter = inverter;
            this.Setting = setting;
            this.ViewEditor = viewEditor;

            // Adjust the height to hide the Up/Down Arrows.
            this.Height = 1;

            NumericRangeConstraint constraint = this.Setting.Constraint as NumericRangeConstraint;
            if (constraint != null)
            {
                this.Maximum = (decimal)constraint.Maximum;
                this.Minimum = (decimal)constraint.Minimum;
            }
            else
            {
                // Without a NumericRangeConstraint the range is -(2^11 - 1) through 2^11, that is
                // -2047 through 2048.
                this.Maximum = Convert.ToDecimal(Math.Pow(2, 11));
                this.Minimum = -1 * Convert.ToDecimal(Math.Pow(2, 11) - 1);
            }

            // DecimalPlaces will control the number rounding.
            this.DecimalPlaces = 7;

            // Subscribed before the initial load; IsUpdating inside SetEditorValue keeps that load
            // from counting as an edit.
            this.ValueChanged += OnValueChanged;
            if (this.Inverter != null)
            {
                this.Inverter.SettingChanged += OnSettingChanged;
                // Removes the inverter subscription on disposal so the inverter stops calling into
                // this control.
                this.Disposed += (s, args) => this.Inverter.SettingChanged -= OnSettingChanged;

                object settingValue = this.Inverter.GetSettingValueValue(this.Setting.ID);
                if (settingValue != null)
                {
                    SetEditorValue(settingValue, false);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // A mouse release ends a click on the control, so a pending edit is sent here when
            // AutoUpdate is on.
            SendUpdatedValue();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            // Losing focus also sends a pending edit, covering values typed and then left without
            // a mouse click.
            SendUpdatedValue();
        }

        protected virtual void SendUpdatedValue()
        {
            // All three conditions must hold; with AutoUpdate off, edits stay pending for
            // UpdateInverter.
            if (this.hasChanged && this.AutoUpdate && this.Inverter != null)
            {
                this.Inverter.UpdateSetting(this.Setting.ID, this.Value, true);
                // Clearing the flag restores the window colour but raises no event, so
                // EditorValueChanged is raised explicitly below so listeners see the sent state.
                this.HasChanged = false;

                if (this.EditorValueChanged != null)
                    this.EditorValueChanged(this, System.EventArgs.Empty);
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

                // Out-of-range input is clamped and shown in red; with the default range, 2100
                // becomes 2048 and -3000 becomes -2047.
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

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            // Any value change outside SetEditorValue counts as a user edit and turns the control
            // green.
            if (!this.IsUpdating)
            {
                this.HasChanged = true;
            }
        }

        /// <summary>
        /// This method is used to send an update to the inverter if the HasChanged has been
        /// set and the Setting has been initialized.
        /// </summary>
        public virtual void UpdateInverter()
        {
            // Unlike SendUpdatedValue this ignores AutoUpdate and leaves HasChanged set after
            // sending.
            if (this.Inverter != null && this.HasChanged)
            {
                this.Inverter.UpdateSetting(this.Setting.ID, this.GetEditorValue());
            }
        }

        /// <summary>
        /// Returns false only for a null node; otherwise it hands the child element named
        /// properties, which SelectSingleNode returns as null when absent, to
        /// XmlAttributeHelper.AssignProperties and returns true.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));

                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches SetEditorValue so it can be passed to Control.Invoke.
        /// </summary>
        private delegate void SetValueDelegate(object value, bool setChanged);
    }
}
