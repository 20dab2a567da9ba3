/*
 * Binds a text box to one string inverter setting, limiting its length from a
 * StringLengthConstraint and loading the current value in InitializeEditor. Inverter changes
 * arrive through OnSettingChanged, are marshalled to the UI thread when needed, and are applied by
 * SetEditorValue under IsUpdating so they do not count as edits. Typing sets HasChanged, which
 * tints the box green, and raises EditorValueChanged. The edited text reaches the inverter only
 * when a caller invokes UpdateInverter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Inverters.Constraints;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Utilities.Xml;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
    {
public class StringEditor : RadTextBox,
                               IEditorControl,
                               IInverterSettingEditorControl,
                               IXmlDeserializable
{
    private event EventHandler editorValueChanged;

    private bool hasChanged;

    public event EventHandler EditorValueChanged
    {
        add { editorValueChanged += value; }
        remove { editorValueChanged -= value; }
    }

    public StringEditor()
    {
        SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                  ControlStyles.DoubleBuffer , true );
        UpdateStyles();
    }

    protected virtual void OnSettingChanged(object sender,
                                            InverterSettingChangedEventArgs e)
    {
        // Events for other settings are ignored. Off the UI thread, the update is marshalled with
        // Invoke and this call returns.
        if ( e.Setting.IsIDEqual( Setting.ID ) )
        {
            if ( InvokeRequired )
            {
                SetValueDelegate create = SetEditorValue;
                Invoke( create , e.NewValue , e.SetChanged );
                return;
            }
            SetEditorValue( e.NewValue , e.SetChanged );
        }
    }

    protected virtual void OnTextChanged(object sender , EventArgs e)
    {
        // Text set by SetEditorValue arrives here with IsUpdating true and is not counted as an
        // edit.
        if ( IsUpdating ) { return; }

        HasChanged = true;
        String text = Text.Trim();

        var stringConstraint = Setting.Constraint as StringLengthConstraint;
        if ( stringConstraint != null &&
             stringConstraint.Minimum > 0 &&
             text.Length < stringConstraint.Minimum )
        {
            text += new String( ' ' , stringConstraint.Minimum - text.Length );
        }

        // This is raised on every user edit, because this editor's HasChanged setter raises no
        // event itself.
        if ( editorValueChanged != null )
            editorValueChanged( this , EventArgs.Empty );
    }

    public IInverter Inverter { get; set; }
    public InverterSetting Setting { get; set; }
    public ViewEditor ViewEditor { get; protected set; }

    /// <summary>
    /// Setting the flag only changes the background: light green while changed, the window colour
    /// otherwise.
    /// </summary>
    public bool HasChanged
    {
        get { return hasChanged; }
        protected set
        {
            hasChanged = value;
            BackColor = value ? Color.LightGreen : Color.FromKnownColor( KnownColor.Window );
        }
    }

    public bool IsUpdating { get; set; }
    public bool AutoUpdate { get; set; }
    public void InitializeEditor(IInverter inverter , InverterSetting setting ,
                                 ViewEditor viewEditor)
    {
        // Detaching from the previous inverter first keeps a second InitializeEditor call from
        // leaving an old subscription.
        if ( Inverter != null ) { Inverter.SettingChanged -= OnSettingChanged; }
        Inverter = inverter;
        Setting = setting;
        ViewEditor = viewEditor;

        Padding = new Padding( 0 );

        // Without a StringLengthConstraint, MaxLength keeps the control's current value.
        var constraint = Setting.Constraint as StringLengthConstraint;
        if ( constraint != null )
        {
            MaxLength = constraint.Maximum;
        }

        TextChanged += OnTextChanged;
        MouseDoubleClick += OnMouseEditorDoubleClicked;

        if ( Inverter != null )
        {
            Inverter.SettingChanged += OnSettingChanged;

            var value = Inverter.GetSettingValueValue( Setting.ID );
            // The initial value is applied with setChanged false, so nothing shows as pending.
            if ( value != null ) { SetEditorValue( value , false ); }
        }
    }

    public virtual void SetEnabled(bool enabled) { Enabled = enabled; }

    protected override void Dispose(bool disposing)
    {
        // Detaching stops the inverter from calling into the disposed control.
        if ( disposing && Inverter != null )
            Inverter.SettingChanged -= OnSettingChanged;
        base.Dispose( disposing );
    }

    public void SetEditorValue( object value ,
                                bool setChanged )
    {
        if ( value != null )
        {
            IsUpdating = true;
            HasChanged = setChanged;
            // The value's ToString form becomes the text. IsUpdating wraps the assignment so
            // OnTextChanged skips it.
            Text = value.ToString();
            IsUpdating = false;
            return;
        }

        // A null value keeps the old text and only turns the box red.
        BackColor = Color.Red;
    }

    /// <summary>
    /// Returns the text exactly as typed, including any surrounding spaces.
    /// </summary>
    public object GetEditorValue() { return Text; }
    public string CommandInfo { get; set; }

    public virtual void UpdateInverter()
    {
        // Writes only when the text was edited, and HasChanged stays set afterwards.
        if ( Inverter != null && HasChanged )
        {
            Inverter.UpdateSetting( Setting.ID , GetEditorValue() );
        }
    }

    public virtual bool Deserialize(XmlNode node)
    {
        if ( node != null )
        {
            // Properties come from the node's properties child, and any non-null node counts as
            // success.
            XmlAttributeHelper.AssignProperties( this ,
                                                 node.SelectSingleNode(
                                                                       "properties" ) );

            return true;
        }
        return false;
    }

    #region Delegates

    private delegate void SetValueDelegate(object value , bool setChanged);

    #endregion

    #region IEditorControl Members

    public event EventHandler<EditorEventArgs> EditorDoubleClicked
    {
        add { editorDoubleClicked += value; }
        remove { editorDoubleClicked -= value; }
    }

    public void OnMouseEditorDoubleClicked( object sender ,
                                                       MouseEventArgs e)
    {
        // Raises EditorDoubleClicked with empty arguments when the control is double-clicked and a
        // listener is attached.
        if ( editorDoubleClicked != null )
            editorDoubleClicked( this , new EditorEventArgs() );
    }

    private event EventHandler<EditorEventArgs> editorDoubleClicked;

    #endregion
}
}
