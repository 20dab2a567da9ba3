/*
 * Shows a one-byte device setting as a tree of checkable nodes, one per option, where each
 * option's value is the bit position that node controls. InitializeEditor builds the nodes, tags
 * each with its setting option, subscribes to the inverter's SettingChanged event and loads the
 * current byte. SetEditorValue pushes a byte into the check boxes under the IsUpdating guard,
 * while the node-checked handler folds clicks back into the byte and sets HasChanged.
 * UpdateInverter writes the byte back only while HasChanged is set. InitializeEditor must run
 * first, since the other members rely on the Setting, Inverter and node tags it sets.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// User control the provides editors for a Bit Field setting using Radio Buttons
    /// </summary> 
    public partial class BitFieldRadioButtonEditor : UserControl, IEditorControl
    {    
        public BitFieldRadioButtonEditor()
        {
            // Paints the control off screen in one pass to cut flicker, and UpdateStyles applies
            // the new styles at once.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            
            InitializeComponent();
        }

        #region Events

        public event EventHandler EditorValueChanged;
        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// The sender is always this control rather than the clicked element, and the event
        /// arguments are always empty.
        /// </summary>
        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
        {
            if (this.EditorDoubleClicked != null)
                this.EditorDoubleClicked(this, new EditorEventArgs());
        }

        #endregion ////Events

        #region Methods

        /// <summary>
        /// Initializes a Bit Field editor
        /// </summary>
        /// <param name="inverter">The Inverter to set or obtain the value for</param>
        /// <param name="setting">The Setting to set or obtain the value for</param>
        /// <param name="viewEditor">The View used to display this editor</param>
        public void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {            
            this.Inverter = inverter;
            this.Setting = setting;
            this.ViewEditor = viewEditor;

            // Nodes follow the order of ViewEditor.Options, and calling InitializeEditor again
            // would add a second set of nodes and a second SettingChanged handler.
            foreach (ViewItemOption option in this.ViewEditor.Options)
            {
                // Create the node
                RadTreeNode node = new RadTreeNode();
                node.Text = option.Resources.GetTextByCurrentCulture();
                node.ShowCheckBox = true;
                // SetEditorValue and the checked handler cast this tag and call GetValue on it as
                // a bit index, so every view option ID needs a match in the setting's options.
                node.Tag = this.Setting.Options.FindByID(option.ID);
                this.TV_Options.Nodes.Add(node);
                node.ShowRadioButton = true;
            }            

            // 17 pixels per node fits the list to its content; for example 5 options give 85
            // pixels, while 10 options ask for 170 and are held to the designer's 156-pixel
            // MaximumSize height.
            this.TV_Options.Height = TV_Options.Nodes.Count * 17;

            // Register with the inverter and load its current value if we have one
            if (Inverter != null)
            {
                this.Inverter.SettingChanged += new EventHandler<InverterSettingChangedEventArgs>(OnSettingChanged);
                object value = null;
                value = this.Inverter.GetSettingValueValue(this.Setting.ID);
                
                // Loading passes false so the device's own value is not marked as a local edit; a
                // null value leaves every box unchecked and Value at 0.
                if (value != null)
                    this.SetEditorValue(value, false);
            }           
        }        

        /// <summary>
        /// Sets the Enabled status of the editor
        /// </summary>
        /// <param name="enabled">True, editor is enabled (valid)</param>
        public virtual void SetEnabled(bool enabled)
        {
            // Each node is disabled on its own, and the tree and control keep their Enabled state.
            foreach (RadTreeNode node in this.TV_Options.Nodes)
            {
                node.Enabled = enabled;                
            }
        }

        /// <summary>
        /// Param: value - value to set the editor to
        /// Param: setChanged - if true the HasChanged flag is set; if false the HasChanged flag is cleared
        /// </summary>
        /// <param name="value"></param>
        /// <param name="setChanged"></param>
        public void SetEditorValue(object value, bool setChanged)
        {
            // A null value leaves Value and the check boxes untouched and only turns the
            // background red.
            if (value != null)
            {
                // Setting node.Checked below raises NodeCheckedChanged, and this flag makes that
                // handler ignore those changes so it neither sets HasChanged nor rewrites Value.
                IsUpdating = true;
                HasChanged = setChanged;

                // Unboxing needs a boxed byte exactly, so a boxed int here throws
                // InvalidCastException.
                this.Value = (byte)value;

                InverterSettingOption option;
                bool enabled;
                foreach (RadTreeNode node in this.TV_Options.Nodes)
                {
                    // Figure out if this bit should be enabled
                    option = (InverterSettingOption)node.Tag;                               
                    // For example, Value 0x0A (binary 1010) checks the node whose option value is
                    // 1, because (10 >> 1) & 1 is 1, and unchecks the one with value 2, because
                    // (10 >> 2) & 1 is 0.
                    enabled = (((this.Value >> Convert.ToInt32(option.GetValue())) & 1) == 1);
                    node.Checked = enabled;
                }
                IsUpdating = false;
            }
            else
                this.BackColor = Color.Red;
        }

        /// <summary>
        /// Returns the current value of the editor
        /// </summary>
        /// <returns></returns>
        public object GetEditorValue()
        {
            // Returns a boxed byte, so the result can be passed straight back into SetEditorValue.
            return this.Value;
        }

        #endregion ////Methods

        #region Properties

        /// <summary>
        /// Get/sets the command info for parent view host, 
        /// used for passing info to view host for changing views
        /// </summary>
        public string CommandInfo { get; set; }

        /// <summary>
        /// Updates the inverter if the value has changed
        /// </summary>
        public virtual void UpdateInverter()
        {
            // HasChanged is not cleared here; it stays set until SetEditorValue is called again
            // with setChanged false.
            if ((this.Inverter != null) && HasChanged)
            {
                this.Inverter.UpdateSetting(this.Setting.ID, this.GetEditorValue());                
            }            
        }

        /// <summary>
        /// True, HasChanged flag is set; False, not.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                return hasChanged;
            }
            protected set
            {
                hasChanged = value;
                // Green marks an unsent local edit, and setting this flag also replaces the red
                // color from a null value.
                this.BackColor = (value) ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
            }
        }

        /// <summary>
        /// The Inverter with which this editor is associated
        /// </summary>
        public IInverter Inverter { get; protected set; }

        /// <summary>
        /// The Setting with which this editor is associated
        /// </summary>
        public InverterSetting Setting { get; protected set; }

        /// <summary>
        /// The View used to display this editor
        /// </summary>
        public ViewEditor ViewEditor { get; protected set; }

        /// <summary>
        /// True, Editing; False, Not Editing
        /// </summary>
        public bool IsUpdating { get; set; }

        /// <summary>
        /// The value of the editor
        /// </summary>
        protected byte Value { get; set; }

        #endregion ////Properties

        #region Event Handlers

        /// <summary>
        /// An Inverter Setting has been added, deleted or changed
        /// </summary>
        /// <param name="sender"> The object that sent the event </param>
        /// <param name="e"> The InverterSettingChangedEventArgs event arguments </param>
        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            // The inverter raises this event for every setting, so changes to other settings are
            // ignored here.
            if (this.Setting.IsIDEqual(e.Setting.ID))
            {
                // Device events may arrive on another thread; Invoke runs SetEditorValue on the UI
                // thread and blocks the caller until it finishes.
                if (this.InvokeRequired)
                {
                    SetValueDelegate d = new SetValueDelegate(this.SetEditorValue);
                    this.Invoke(d, new object[] { e.NewValue, e.SetChanged });
                }
                else
                    SetEditorValue(e.NewValue, e.SetChanged);
            }
        }

        /// <summary>
        /// Matches SetEditorValue's signature so Invoke can call it.
        /// </summary>
        private delegate void SetValueDelegate(object value, bool setChanged);

        protected virtual void OnEditorValueChanged(EventArgs e)
        {
            if (EditorValueChanged != null)
                this.EditorValueChanged(this, e);
        }

        private void BitFieldEditor_Load(object sender, EventArgs e)
        {
        }        

        private void TV_Options_NodeCheckedChanged(object sender, RadTreeViewEventArgs e)
        {            
            // Only user clicks reach this block; loads from SetEditorValue are filtered out by
            // IsUpdating.
            if (!IsUpdating)
            {
                HasChanged = true;                
                InverterSettingOption option = (InverterSettingOption)e.Node.Tag;
                int bit = Convert.ToInt32(option.GetValue());

                // For example, checking bit 0 turns 0x0A into 0x0B, and unchecking bit 3 turns
                // 0x0A into 0x02 through 0x0A & 0xF7. A bit index of 8 or more casts to a zero
                // mask, so neither branch changes Value.
                if (e.Node.Checked)
                    Value |= (byte)(1 << bit);
                else
                    Value &= (byte)~(1 << bit);                
                // Listeners hear only about user edits here, not about values loaded through
                // SetEditorValue.
                if (EditorValueChanged != null)
                    this.EditorValueChanged(this, EventArgs.Empty);
            }
        }

        #endregion ////Event Handlers


        #region Dispose

        /// <summary>
        /// Disposes the designer's component container before the base call, which disposes child
        /// controls such as TV_Options.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.Inverter != null))
                this.Inverter.SettingChanged -= new EventHandler<InverterSettingChangedEventArgs>(OnSettingChanged);
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);           
        }

        #endregion Dispose    

        #region Unused Properties and Methods        

        /// <summary>
        /// True, Automatically update the inverter when the value changes
        /// False, Don't update 
        /// </summary>
        public bool AutoUpdate { get; set; }        
        
        #endregion ////Unused Properties and Methods        
    }
}
