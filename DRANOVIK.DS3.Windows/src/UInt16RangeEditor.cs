namespace DRANOVIK.DS3.Windows {
    using System;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;
    using DRANOVIK.DS3.Core.Inverters.Constraints;
    using DRANOVIK.DS3.Core.Inverters;
    using DRANOVIK.DS3.Core.Views;
    using DRANOVIK.DS3.Core.Common;
    using System.Drawing;
    using System.Xml;
    using DRANOVIK.DS3.Utilities.Xml;

    /// <summary>
    /// UInt16 range editor for inverter settings
    /// </summary>
    public class UInt16RangeEditor : RadSpinEditor, IEditorControl, IInverterSettingEditorControl, IXmlDeserializable {
        /// <summary>
        /// Event called when value changed
        /// </summary>
        public event EventHandler EditorValueChanged;

        /// <summary>
        /// Event raised when editor is double clicked
        /// </summary>
        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Event handler for the mouse double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e) {
            if(this.EditorDoubleClicked != null) {
                this.EditorDoubleClicked(this, new EditorEventArgs());
            }
        }

        /// <summary>
        /// The inverter.
        /// </summary>
        public IInverter Inverter { get; set; }

        /// <summary>
        /// To specify the setting that this editor will show.
        /// </summary>
        public InverterSetting Setting { get; set; }

        /// <summary>
        /// The view editor.
        /// </summary>
        public ViewEditor ViewEditor { get; protected set; }

        /// <summary>
        /// Backing field read directly by SendUpdatedValue, so the check there skips the setter's
        /// colour change and event.
        /// </summary>
        private bool hasChanged;
        /// <summary>
        /// Indicates that if the value in editor has been changed or not.
        /// </summary>
        public bool HasChanged {
            get { return this.hasChanged; }
            // Setting true repaints the editor green and raises EditorValueChanged. Setting false
            // only restores the window colour and raises nothing.
            protected set {
                this.hasChanged = value;
                this.BackColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);

                if(value && this.EditorValueChanged != null) {
                    this.EditorValueChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Is the editor being updating, i.e let us not track the editor-value changes, just set it.
        /// </summary>
        public bool IsUpdating { get; set; }

        /// <summary>
        /// Auto updates the setting value in Inverter whenever the control loses focus
        /// </summary>
        public bool AutoUpdate {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UInt16RangeEditor()
            : base() {
            // Avoid redrawing the whole control when resizing.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Initialize the event handler
        /// </summary>
        /// <param name="inverter"></param>
        /// <param name="setting"></param>
        /// <param name="viewEditor"></param>
        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor) {
            // Setting must be non-null here. A null inverter leaves the editor unbound.
            this.Inverter = inverter;
            this.Setting = setting;
            this.ViewEditor = viewEditor;

            this.Height = 1;

            // Without a NumericRangeConstraint the editor allows 0 to 65535.
            NumericRangeConstraint nc = this.Setting.Constraint as NumericRangeConstraint;
            if(nc != null) {
                // Maximum is set before Minimum, unlike the Int32 editor. The spin editor's own
                // range rules may adjust one bound when the new pair crosses the old one.
                this.Maximum = nc.Maximum;
                this.Minimum = nc.Minimum;
            } else {
                this.Maximum = UInt16.MaxValue;
                this.Minimum = 0;
            }

            // Attached only here, so values set before initialisation are not marked as edits.
            this.ValueChanged += new EventHandler(this.OnValueChanged);

            if(this.Inverter != null) {
                this.Inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(this.OnSettingChanged);
                this.Disposed += (s, args) => this.Inverter.SettingChanged -= OnSettingChanged;
                // The current device value is loaded with setChanged false, so the editor starts
                // unmarked.
                object val = this.Inverter.GetSettingValueValue(this.Setting.ID);
                if(val != null) {
                    this.SetEditorValue(val, false);
                }
            }
        }

        /// <summary>
        /// Called when the mouse button is released.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            // Releasing the mouse pushes a pending change at once when AutoUpdate is on.
            this.SendUpdatedValue();
        }

        /// <summary>
        /// Called when the editor loses focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
            this.SendUpdatedValue();
        }

        /// <summary>
        /// Sends the updated inverter setting
        /// </summary>
        protected virtual void SendUpdatedValue() {
            // Sends nothing unless the user changed the value, AutoUpdate is set and an inverter
            // is bound.
            if(this.hasChanged && ((IEditorControl)this).AutoUpdate && this.Inverter != null) {
                this.Inverter.UpdateSetting(this.Setting.ID, base.Value, true);

                // Clearing the flag restores the normal colour and prevents a repeat send.
                this.HasChanged = false;

                if(this.EditorValueChanged != null) {
                    this.EditorValueChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// To enable or disable this editor.
        /// </summary>
        /// <param name="enabled">New state pf the editor control.</param>
        public virtual void SetEnabled(bool enabled) {
            this.Enabled = enabled;
        }

        /// <summary>
        /// Sets the value of the editor, limited to the allowed range.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="setChanged">Indicates whether it is changed or not.</param>
        public void SetEditorValue(object value, bool setChanged) {
            if(value != null) {
                // IsUpdating stops OnValueChanged from marking a value that came from the device
                // as a user edit.
                this.IsUpdating = true;
                this.HasChanged = setChanged;

                // Out-of-range input is clamped and shown red. For example, 70000 shows 65535 when
                // there is no constraint.
                decimal part = Convert.ToDecimal(value);
                if(part < this.Minimum) {
                    this.BackColor = Color.Red;
                    this.Value = this.Minimum;
                } else if(part > this.Maximum) {
                    this.BackColor = Color.Red;
                    this.Value = this.Maximum;
                } else {
                    this.Value = part;
                }

                // This line is not reached if the conversion throws, so IsUpdating would then stay
                // true.
                this.IsUpdating = false;
            } else {
                // A null value keeps the previous number and only turns the editor red.
                this.BackColor = Color.Red;
            }
        }

        /// <summary>
        /// Gets the inverter setting value as an object.
        /// </summary>
        public object GetEditorValue() {
            return this.Value;
        }

        /// <summary>
        /// Gets or sets the additional info for the command done by this editor
        /// </summary>
        public string CommandInfo {
            get;
            set;
        }

        /// <summary>
        /// Called when the inverter setting changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e) {
            if(e.Setting.IsIDEqual(this.Setting.ID)) {
                // SettingChanged may come from a non-UI thread, so the update is marshalled with
                // Invoke.
                if(this.InvokeRequired) {
                    SetValueDelegate dlg = new SetValueDelegate(this.SetEditorValue);
                    this.Invoke(dlg, e.NewValue, e.SetChanged);
                } else {
                    SetEditorValue(e.NewValue, e.SetChanged);
                }
            }
        }

        /// <summary>
        /// Called when the setting changed due to user input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnValueChanged(object sender, EventArgs e) {
            // Only changes that do not come from SetEditorValue count as user edits.
            if(!this.IsUpdating) {
                this.HasChanged = true;
            }
        }

        /// <summary>
        /// Updates the setting value in the inverter.
        /// </summary>
        public virtual void UpdateInverter() {
            if(this.Inverter != null) {
                if(this.HasChanged) {
                    // Uses the two-argument overload, unlike SendUpdatedValue, and sends only when
                    // changed.
                    this.Inverter.UpdateSetting(this.Setting.ID, this.GetEditorValue());
                }
            }
        }

        /// <summary>
        /// Deserialize the editor.
        /// </summary>
        /// <param name="node">xml node</param>
        /// <returns>true if success, otherwise false.</returns>
        public virtual bool Deserialize(XmlNode node) {
            if(node != null) {
                // Control properties are read from the child "properties" element of the layout
                // node.
                XmlAttributeHelper.AssignProperties(this, node.SelectSingleNode("properties"));

                return true;
            }
            return false;
        }

        #region Delegates

        /// <summary>
        /// Function for setting the value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="setChanged"></param>
        private delegate void SetValueDelegate(object value, bool setChanged);
        #endregion Delegates
    }
}
