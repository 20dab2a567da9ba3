/*
 * Provides a base WinForms editor control that binds one inverter setting to an on-screen value
 * and tracks whether that value has been edited. Callers run InitializeEditor first; it stores the
 * inverter, setting and view editor and then calls the InitializeEditorInternal hook for
 * subclasses. Derived editors fill the protected Value and set HasChanged, and UpdateInverter
 * writes Value back to the inverter only while HasChanged is set. FindControlByTag lets subclasses
 * locate child controls by their string Tag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities;

namespace DRANOVIK.DS3.Windows
{
    public class BaseEditorUserControl : UserControl, IEditorControl
    {
        #region Events

        public event EventHandler EditorValueChanged;
        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Has the MouseEventHandler shape but ignores its sender and arguments; it raises
        /// EditorDoubleClicked with this control as sender and an empty EditorEventArgs.
        /// </summary>
        public void OnMouseEditorDoubleClicked(object sender, MouseEventArgs e)
        {
            if (EditorDoubleClicked != null)
            {
                EditorDoubleClicked(this, new EditorEventArgs());
            }
        }

        #endregion Events

        #region Properties
        
        public virtual void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
            Inverter = inverter;
            Setting = setting;
            ViewEditor = viewEditor;
            // Runs last so overrides of InitializeEditorInternal can already read Inverter,
            // Setting and ViewEditor.
            InitializeEditorInternal();
        }

        protected virtual void InitializeEditorInternal()
        {
        }

        public virtual void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public virtual void SetEditorValue(object value, bool setChanged)
        { }

        public object GetEditorValue()
        {
            return Value;
        }

        public virtual void UpdateInverter()
        {
            // Writes only while HasChanged is set, so an untouched editor sends nothing; Setting
            // must be assigned whenever Inverter is, because Setting.ID is read without a null
            // check.
            if (Inverter != null && HasChanged)
            {
                Inverter.UpdateSetting(Setting.ID, GetEditorValue());
            }
        }

        private bool hasChanged;
        public virtual bool HasChanged
        {
            get { return hasChanged; }
            // A green background marks an edit not yet sent; clearing the flag returns the
            // background to transparent.
            protected set { hasChanged = value; BackColor = value ? Color.LightGreen : Color.FromKnownColor(KnownColor.Transparent); }
        }

        public IInverter Inverter { get; protected set; }
        public InverterSetting Setting { get; protected set; }

        public ViewEditor ViewEditor { get; protected set; }
        
        public bool IsUpdating { get; set; }
        public bool AutoUpdate { get; set; }

        public string CommandInfo { get; set; }
        protected object Value { get; set; }

        protected virtual void OnSettingChanged(object sender, InverterSettingChangedEventArgs e)
        {
            // Notifications for other settings are ignored; only a matching ID passes the new
            // value, with its SetChanged flag, to SetEditorValue.
            if (e.Setting.IsIDEqual(Setting.ID))
            {
                SetEditorValue(e.NewValue, e.SetChanged);
            }
        }
        protected virtual void OnEditorValueChanged(EventArgs e)
        {
            if (EditorValueChanged != null)
            {
                EditorValueChanged(this, e);
            }
        }

        #endregion Properties

        #region Methods

        protected System.Windows.Forms.Control FindControlByTag(string tag)
        {
            return FindControlByTag(this, tag);
        }

        protected T FindControlByTag<T>(string tag) where T : System.Windows.Forms.Control
        {
            return FindControlByTag(this, tag) as T;
        }

        /// <summary>
        /// Depth-first search that checks the control itself before its children, so the first
        /// match in pre-order wins and the root is returned if its own Tag matches. Only string
        /// tags equal to the argument under case-sensitive string equality match, so a null tag
        /// never matches; no match anywhere yields null.
        /// </summary>
        protected System.Windows.Forms.Control FindControlByTag(System.Windows.Forms.Control control, string tag)
        {
            if (control.Tag is string && ((string)control.Tag).Equals(tag))
            {
                return control;
            }
            foreach (System.Windows.Forms.Control c in control.Controls)
            {
                var findControlInChild = FindControlByTag(c, tag);
                if (findControlInChild != null)
                {
                    return findControlInChild;
                }
            }
            return null;
        }

        #endregion Methods
    }
}
