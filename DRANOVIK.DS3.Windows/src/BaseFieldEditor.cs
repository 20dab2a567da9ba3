using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
    /// <summary>
    /// Base for the editors that show a bit-field setting as a list of options in TV_Options, one
    /// node per option of the view editor. A derived editor builds the nodes in
    /// InitializeEditor(ViewEditor) and maps the 32-bit Value onto them in SetEditorValue.
    /// IL_Signals holds one light per SignalType, indexed by its numeric value.
    /// </summary>
    public class BaseFieldEditor : BaseEditorUserControl
    {
        #region Designer Stuff

        private IContainer components = null;
        protected RadTreeView TV_Options;
        protected ImageList IL_Signals;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseFieldEditor));
            this.IL_Signals = new System.Windows.Forms.ImageList(this.components);
            this.TV_Options = new Telerik.WinControls.UI.RadTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.TV_Options)).BeginInit();
            this.SuspendLayout();
            // 
            // IL_Signals
            // 
            this.IL_Signals.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IL_Signals.ImageStream")));
            this.IL_Signals.TransparentColor = System.Drawing.Color.Transparent;
            this.IL_Signals.Images.SetKeyName(0, "led_undefined.png");
            this.IL_Signals.Images.SetKeyName(1, "led_off.png");
            this.IL_Signals.Images.SetKeyName(2, "led_operation.png");
            this.IL_Signals.Images.SetKeyName(3, "led_warning.png");
            this.IL_Signals.Images.SetKeyName(4, "led_error.png");
            // 
            // TV_Options
            // 
            this.TV_Options.BackColor = System.Drawing.Color.Transparent;
            this.TV_Options.CheckBoxes = true;
            this.TV_Options.Font = new System.Drawing.Font("Tahoma", 8.6F);
            this.TV_Options.ImageList = this.IL_Signals;
            this.TV_Options.Location = new System.Drawing.Point(0, 0);
            this.TV_Options.MaximumSize = new System.Drawing.Size(265, 156);
            this.TV_Options.MinimumSize = new System.Drawing.Size(50, 20);
            this.TV_Options.Name = "TV_Options";
            this.TV_Options.Size = new System.Drawing.Size(214, 20);
            this.TV_Options.TabIndex = 0;
            // 
            // BaseFieldEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.TV_Options);
            this.Name = "BaseFieldEditor";
            this.Size = new System.Drawing.Size(223, 23);
            ((System.ComponentModel.ISupportInitialize)(this.TV_Options)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructors

        public BaseFieldEditor()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            InitializeComponent();
        }

        #endregion Constructors

        #region Initialization

        /// <summary>
        /// Lets the derived editor build its nodes, fits the list to them, then follows the
        /// inverter's setting and loads its current value without marking it as an edit.
        /// </summary>
        protected override void InitializeEditorInternal()
        {
            InitializeEditor(ViewEditor);

            // 17 pixels per node, held to the list's maximum size; e.g. 5 options give 85 pixels.
            TV_Options.Height = Math.Max(TV_Options.MinimumSize.Height, TV_Options.Nodes.Count * 17);

            if (Inverter != null)
            {
                Inverter.SettingChanged += OnSettingChanged;
                Disposed += (s, args) => Inverter.SettingChanged -= OnSettingChanged;

                var value = Inverter.GetSettingValueValue(Setting.ID);
                if (value != null)
                {
                    SetEditorValue(value, false);
                }
            }
        }

        /// <summary>
        /// Builds one node per option of the view editor; the base adds none.
        /// </summary>
        protected virtual void InitializeEditor(ViewEditor viewEditor)
        {
        }

        #endregion

        #region Value

        /// <summary>
        /// The bit field as a 32-bit value; it is stored in the base Value, which GetEditorValue
        /// returns.
        /// </summary>
        protected new uint Value
        {
            get { return base.Value == null ? 0u : Convert.ToUInt32(base.Value); }
            set { base.Value = value; }
        }

        /// <summary>
        /// Device events may come from another thread; the value is then applied on the UI thread.
        /// </summary>
        protected override void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<InverterSettingChangedEventArgs>(OnSettingChanged), sender, e);
                return;
            }
            base.OnSettingChanged(sender, e);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raises EditorDoubleClicked with this editor as sender; the listener reads the command
        /// text from the editor's CommandInfo.
        /// </summary>
        protected virtual void OnEditorDoubleClicked(EditorEventArgs e)
        {
            OnMouseEditorDoubleClicked(this, null);
        }

        #endregion
    }
}
