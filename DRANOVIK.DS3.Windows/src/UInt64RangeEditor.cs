/*
 * Spin editor for a numeric setting, limited by the setting's numeric range constraint or by 0 to
 * ulong.MaxValue. InitializeEditor binds the editor to the inverter and setting, hooks value
 * changes and the inverter's SettingChanged notifications, and loads the current value. Values set
 * from code pass through SetEditorValue with IsUpdating set, so they do not count as user edits. A
 * user edit sets HasChanged, which turns the control green and raises EditorValueChanged. On mouse
 * up or leave, with AutoUpdate on, the value is sent and the flag is cleared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities.Xml;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    public class UInt64RangeEditor : RadSpinEditor, IEditorControl, IInverterSettingEditorControl, IXmlDeserializable
    {
        public UInt64RangeEditor()
            : base()
        {
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
                          System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                          System.Windows.Forms.ControlStyles.DoubleBuffer, //IMPORTANT!!
                          true);
            this.UpdateStyles();
        }


        private delegate void SetValueDelegate(object value, bool setChanged);

        #region IEditor Members

        public event EventHandler EditorValueChanged;
        /// <summary>
        /// Written only through the HasChanged setter, so the background colour and the event stay
        /// in step with it.
        /// </summary>
        private bool hasChanged = false;

        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// The sender and mouse arguments are not passed on; listeners receive this control with
        /// empty EditorEventArgs.
        /// </summary>
        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
        {
            if (EditorDoubleClicked != null)
                this.EditorDoubleClicked(this, new EditorEventArgs());
        }


        public IInverter Inverter
        {
            get;
            set;
        }

        public DRANOVIK.DS3.Core.Inverters.InverterSetting Setting
        {
            get;
            set;
        }

        public ViewEditor ViewEditor
        {
            get;
            protected set;
        }

        public bool HasChanged
        {
            get
            {
                return hasChanged;
            }
            protected set
            {
                hasChanged = value;
                this.BackColor = (value) ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);

                // The event fires only when the flag becomes true; clearing it raises nothing
                // here, so SendUpdatedValue raises the event itself after a reset.
                if (value && EditorValueChanged != null)
                    EditorValueChanged(this, EventArgs.Empty);
            }
        }

        public bool IsUpdating
        {
            get;
            set;
        }

        public bool AutoUpdate
        {
            get;
            set;
        }

        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            this.Inverter = inverter;
            this.Setting = setting;
            this.ViewEditor = viewEditor;

            this.Height = 1;

            this.ThousandsSeparator = true;

            // Constraint bounds are cast to decimal; any other constraint type, or none, falls
            // back to the full ulong range.
            var numericConstraint = Setting.Constraint as NumericRangeConstraint;

            if (numericConstraint != null)
            {
                this.Maximum = (decimal)numericConstraint.Maximum;
                this.Minimum = (decimal)numericConstraint.Minimum;
            }
            else
            {
                this.Maximum = ulong.MaxValue;
                this.Minimum = 0;
            }

            // The handler is attached only after the range is set, so value adjustments caused by
            // setting Minimum and Maximum are not counted as edits.
            this.ValueChanged += new EventHandler(OnValueChanged);

            if (Inverter != null)
            {
                Inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(OnSettingChanged);
                // Unsubscribing on dispose keeps the inverter from calling into a disposed
                // control.
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;

                object val = Inverter.GetSettingValueValue(Setting.ID);

                // The initial value is loaded with setChanged false, so the editor starts in the
                // unchanged state.
                if (val != null)
                    SetEditorValue(val, false);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SendUpdatedValue();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            SendUpdatedValue();
        }

        protected virtual void SendUpdatedValue()
        {
            // All three conditions must hold, so with AutoUpdate off, edits wait for
            // UpdateInverter.
            if (Inverter != null && HasChanged && ((IEditorControl)this).AutoUpdate)
            {
                Inverter.UpdateSetting(Setting.ID, Value, true);
                // Clearing the flag resets the colour but raises nothing, so the event is raised
                // on the next line to report the reset.
                HasChanged = false;

                if (EditorValueChanged != null)
                    EditorValueChanged(this, EventArgs.Empty);
            }
        }

        public virtual void SetEnabled(bool enabled)
        {
            this.Enabled = enabled;
        }

        public void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                IsUpdating = true;
                
                // The setter colours the control first, so the red set below for an out-of-range
                // value overrides that colour. The Value assignments then fire OnValueChanged,
                // which IsUpdating makes a no-op.
                HasChanged = setChanged;
                var number = Convert.ToDecimal(value);

                // Out-of-range input is clamped and flagged; with a range of 0 to 100, an input of
                // 250 shows 100 on a red background.
                if (number < Minimum)
                {
                    BackColor = Color.Red;
                    Value = Minimum;
                }
                else if (number > Maximum)
                {
                    BackColor = Color.Red;
                    Value = Maximum;
                }
                else
                {
                    Value = number;
                }

                IsUpdating = false;
            }
            else
            {
                // A null value leaves the current number in place and only colours the control
                // red.
                this.BackColor = Color.Red;
            }
        }

        public object GetEditorValue()
        {
            return Value;
        }

        public string CommandInfo
        {
            get;
            set;
        }

        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            // Only notifications for this setting are applied. When they arrive off the UI thread,
            // Invoke marshals the call and waits for it to finish.
            if (e.Setting.IsIDEqual(Setting.ID))
            {
                if (this.InvokeRequired)
                {
                    SetValueDelegate dlg = new SetValueDelegate(SetEditorValue);
                    this.Invoke(dlg, e.NewValue, e.SetChanged);
                }
                else
                    SetEditorValue(e.NewValue, e.SetChanged);
            }
        }

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            // Only changes made while IsUpdating is false, such as user edits, count as changes.
            if (!IsUpdating)
                HasChanged = true;
        }        

        public virtual void UpdateInverter()
        {
            // Unlike SendUpdatedValue, this ignores AutoUpdate and leaves HasChanged set after
            // sending.
            if (Inverter != null && HasChanged)
            {
                Inverter.UpdateSetting(Setting.ID, GetEditorValue());                
            }
        }

        #endregion
        #region IXmlDeserialize Members

        public virtual bool Deserialize(System.Xml.XmlNode node)
        {
            if (node != null)
            {
                // Attributes of the "properties" child node are applied to this control's
                // properties; a null node returns false without changes.
                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));
                return true;
            }
            return false;
        }

        #endregion IXmlDeserialize Members
    }
}
