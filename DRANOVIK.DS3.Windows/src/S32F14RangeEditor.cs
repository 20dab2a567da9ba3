/*
 * Numeric spin editor bound to one inverter setting, showing five decimal places, with a range
 * taken from the setting's NumericRangeConstraint or from a fixed default. InitializeEditor reads
 * the current value and subscribes to SettingChanged, so inverter changes reach SetEditorValue,
 * which clamps out-of-range values and flags them red. User edits set HasChanged, whose setter
 * colours the control and raises EditorValueChanged. When AutoUpdate is on, releasing the mouse or
 * leaving the control pushes a pending edit to the inverter at once and clears HasChanged.
 * UpdateInverter instead writes the value when it is called.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Views;

using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    public class S32F14RangeEditor : RadSpinEditor, IEditorControl, IInverterSettingEditorControl, IXmlDeserializable
    {
        #region Editor events

        public event EventHandler EditorValueChanged;

        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
        {
            if (EditorDoubleClicked != null)
                EditorDoubleClicked(this, new EditorEventArgs());
        }

        #endregion

        #region Constructors

        public S32F14RangeEditor()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        #endregion Constructors

        #region Methods

        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {            
            Inverter = inverter;
            Setting = setting;
            ViewEditor = viewEditor;

            Height = 1;

            // Setting must not be null. Without a NumericRangeConstraint the range is -131071 to
            // 131072, that is -(2^17 - 1) to 2^17.
            var constraint = Setting.Constraint as NumericRangeConstraint;
            if (constraint != null)
            {
                Maximum = (decimal)constraint.Maximum;
                Minimum = (decimal)constraint.Minimum;
            }
            else
            {
                Maximum = Convert.ToDecimal(Math.Pow(2, 17));
                Minimum = -1 * Convert.ToDecimal(Math.Pow(2, 17) - 1);
            }

            DecimalPlaces = 5;

            this.ValueChanged += OnValueChanged;

            if (Inverter != null)
            {
                // hook on setting changed event
                Inverter.SettingChanged += OnSettingChanged;
                // The lambda reads the Inverter property when the control is disposed, so it
                // unsubscribes from whichever inverter is assigned at that time.
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;

                // read the setting from the inverter
                var value = Inverter.GetSettingValueValue(Setting.ID);
                if (value != null)
                    SetEditorValue(value, false);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Mouse release and loss of focus are the two points where an edit is sent while
            // AutoUpdate is on.
            SendUpdatedValue();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            SendUpdatedValue();
        }

        protected virtual void SendUpdatedValue()
        {
            // Checks the backing field directly; all three conditions must hold, so with
            // AutoUpdate off, edits wait for UpdateInverter.
            if (hasChanged && AutoUpdate && Inverter != null)
            {
                Inverter.UpdateSetting(Setting.ID, this.Value, true);

                // Clearing HasChanged restores the window colour; because the setter raises
                // EditorValueChanged only for true, the event is raised explicitly below to report
                // the write.
                HasChanged = false;

                if (EditorValueChanged != null)
                    EditorValueChanged(this, EventArgs.Empty);
            }
        }

        public virtual void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public void SetEditorValue(object value, bool setChanged)
        {
            // A null value only turns the control red; Value, HasChanged and IsUpdating keep their
            // previous states.
            if (value != null)
            {
                // IsUpdating is set only for non-null values, so OnValueChanged does not count the
                // Value changes below as edits.
                IsUpdating = true;

                // Setting HasChanged first lets the red colour below override the green or window
                // colour its setter applies; with setChanged true the setter also raises
                // EditorValueChanged.
                HasChanged = setChanged;

                // Example with the default range: 200000 exceeds 131072, so Value becomes 131072
                // and the control turns red, while -5 lies inside the range and is shown
                // unchanged.
                decimal decValue = Convert.ToDecimal(value);

                if (decValue < Minimum)
                {
                    this.BackColor = Color.Red;
                    Value = Minimum;
                }
                else if (decValue > Maximum)
                {
                    this.BackColor = Color.Red;
                    Value = Maximum;
                }
                else
                {
                    Value = decValue;
                }

                IsUpdating = false;
            }
            else
                this.BackColor = Color.Red;
        }

        public object GetEditorValue()
        {
            return Value;
        }

        public string CommandInfo { get; set; }

        #endregion Methods

        #region Event handlers

        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            // Events for other setting IDs are ignored.
            if (e.Setting.IsIDEqual(Setting.ID))
            {
                if (InvokeRequired)
                {
                    // create the delegate
                    SetValueDelegate del = SetEditorValue;

                    // Invoke runs SetEditorValue on the UI thread and waits for it to finish.
                    Invoke(del, new object[] { e.NewValue, e.SetChanged });
                }
                else
                    SetEditorValue(e.NewValue, e.SetChanged);
            }
        }

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            if (!IsUpdating)
            {
                // Going through the property turns the control green and raises EditorValueChanged
                // on every user change.
                HasChanged = true;
            }
        }

        #endregion

        #region Update inverter

        public virtual void UpdateInverter()
        {
            if (Inverter != null && HasChanged)
            {
                // Unlike SendUpdatedValue, this write uses the two-argument UpdateSetting and does
                // not clear HasChanged.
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
            protected set
            {
                hasChanged = value;
                this.BackColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);

                // Only a true value raises EditorValueChanged, so clearing the flag raises no
                // event.
                if (value && EditorValueChanged != null)
                    EditorValueChanged(this, EventArgs.Empty);
            }
        }

        #endregion HasChanged accessor        
        
        #region IsUpdating accessor

        public bool IsUpdating { get; set; }

        #endregion
    
        #region AutoUpdate accessor

        public bool AutoUpdate { get; set; }

        #endregion

        #region IXmlDeserializable Members

        /// <summary>
        /// A null node returns false; otherwise the "properties" child is applied to this editor's
        /// properties and the method returns true.
        /// </summary>
        public virtual bool Deserialize(XmlNode node)
        {
            if (node != null)
            {
                Utilities.Xml.XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));

                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Has the same signature as SetEditorValue so that method can be passed to Invoke.
        /// </summary>
        private delegate void SetValueDelegate(object value, bool setChanged);
    }
}
