/*
 * Provides a numeric spin editor that binds one unsigned inverter setting, limiting input to the
 * setting's range constraint or else the full UInt32 range. After InitializeEditor subscribes to
 * the inverter and loads the current value, inverter notifications flow into SetEditorValue with
 * IsUpdating set, while user edits flow through OnValueChanged into HasChanged. With AutoUpdate
 * on, a pending edit is sent on mouse-up or when focus leaves; otherwise UpdateInverter sends it
 * on demand.
 */
using System;
using System.Xml;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities.Xml;

namespace DRANOVIK.DS3.Windows
{
    public class UInt32RangeEditor : RadSpinEditor, IEditorControl, IInverterSettingEditorControl, IXmlDeserializable
    {
        private delegate void SetValueDelegate(object value, bool setChanged);

        #region Properties

        public IInverter Inverter { get; set; }
        public InverterSetting Setting { get; set; }

        public ViewEditor ViewEditor { get; protected set; }

        private bool hasChanged;
        public bool HasChanged
        {
            get { return hasChanged; }
            protected set
            {
                hasChanged = value;
                BackColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
                // The event fires only when the flag turns true, reporting a fresh edit;
                // SendUpdatedValue raises it separately after clearing the flag.
                if (value && EditorValueChanged != null)
                {
                    EditorValueChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool IsUpdating { get; set; }
        public bool AutoUpdate { get; set; }

        #endregion Properties

        #region Events

        public event EventHandler EditorValueChanged;
        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
        {
            if (EditorDoubleClicked != null)
            {
                EditorDoubleClicked(this, new EditorEventArgs());
            }
        }

        #endregion Events

        #region Constructors

        public UInt32RangeEditor()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        #endregion Constructors

        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            Inverter = inverter;
            Setting = setting;
            ViewEditor = viewEditor;
            Height = 1;

            // Without a NumericRangeConstraint the spinner accepts 0 through UInt32.MaxValue.
            var nrconstraint = Setting.Constraint as NumericRangeConstraint;
            if (nrconstraint != null)
            {
                Maximum = (decimal) nrconstraint.Maximum;
                Minimum = (decimal) nrconstraint.Minimum;
            }
            else
            {
                Maximum = UInt32.MaxValue;
                Minimum = UInt32.MinValue;
            }

            // The initial load further down does not count as an edit, because SetEditorValue sets
            // IsUpdating while it assigns Value.
            ValueChanged += OnValueChanged;

            if (Inverter != null)
            {
                Inverter.SettingChanged += OnSettingChanged;
                // Unsubscribing on dispose stops the inverter from calling into a disposed control
                // and from keeping it referenced through the handler.
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;
                var value = Inverter.GetSettingValueValue(Setting.ID);
                if (value != null)
                {
                    // Loaded with setChanged false, so the control starts unmarked.
                    SetEditorValue(value, false);
                }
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
            // Sends only when an edit is pending and AutoUpdate is on; afterwards the flag is
            // cleared, which resets the background to the window colour, and listeners are told
            // the state changed.
            if (hasChanged && AutoUpdate && Inverter != null)
            {
                Inverter.UpdateSetting(Setting.ID, Value, true);
                HasChanged = false;
                if (EditorValueChanged != null)
                {
                    EditorValueChanged(this, EventArgs.Empty);
                }
            }
        }

        public virtual void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public void SetEditorValue(object value, bool setChanged)
        {
            if (value != null)
            {
                IsUpdating = true;
                // Set before the range check, so the red background for out-of-range input
                // overrides the green or window colour chosen here.
                HasChanged = setChanged;
                var val = Convert.ToDecimal(value);
                // Out-of-range input is clamped and flagged red: with Minimum 0 and Maximum 100,
                // an input of 150 shows 100 on a red background.
                if (val < Minimum)
                {
                    BackColor = Color.Red;
                    this.Value = Minimum;
                }
                else if (val > Maximum)
                {
                    BackColor = Color.Red;
                    this.Value = Maximum;
                }
                else
                {
                    this.Value = Convert.ToDecimal(val);
                }
                IsUpdating = false;
            }
            else
            {
                BackColor = Color.Red;
            }
        }

        public object GetEditorValue()
        {
            return Value;
        }

        public string CommandInfo { get; set; }

        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            if (e.Setting.IsIDEqual(Setting.ID))
            {
                // Setting notifications can arrive off the UI thread; Invoke runs SetEditorValue
                // on the control's thread and waits for it to finish.
                if (InvokeRequired)
                {
                    var update = new SetValueDelegate(SetEditorValue);
                    Invoke(update, new object[] { e.NewValue, e.SetChanged });
                }
                else
                {
                    SetEditorValue(e.NewValue, e.SetChanged);
                }
            }
        }

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            // Programmatic loads set IsUpdating, so only user edits mark the value as changed.
            if (!IsUpdating)
            {
                HasChanged = true;
            }
        }

        public virtual void UpdateInverter()
        {
            if (Inverter != null)
            {
                if (HasChanged)
                {
                    // Unlike SendUpdatedValue, this path calls UpdateSetting without the third
                    // argument and leaves HasChanged set after writing.
                    Inverter.UpdateSetting(Setting.ID, GetEditorValue());
                }
            }
        }

        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));
                return true;
            }
            return false;
        }
    }
}
