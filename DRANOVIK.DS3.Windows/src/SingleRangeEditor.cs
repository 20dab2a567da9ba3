/*
 * Binds a numeric spin box to one inverter setting. InitializeEditor takes range bounds from a
 * NumericRangeConstraint, loads the current value and subscribes to the inverter's SettingChanged
 * event. Values coming from the inverter pass through SetEditorValue under the IsUpdating flag, so
 * they are not treated as user edits. A user edit sets HasChanged, which tints the box and raises
 * EditorValueChanged. With AutoUpdate on, releasing the mouse or leaving the control sends a
 * changed value to the inverter and clears the flag; otherwise a caller sends it with
 * UpdateInverter.
 */
using System;
using System.ComponentModel;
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
public class SingleRangeEditor : RadSpinEditor ,
                                 IEditorControl,
                                 IInverterSettingEditorControl ,
                                 IXmlDeserializable
{
    /// <summary>
    /// Backing delegate for EditorValueChanged. It is raised when HasChanged becomes true and again
    /// after SendUpdatedValue writes to the inverter.
    /// </summary>
    private event EventHandler editorValueChanged;

    private bool hasChanged;

    public event EventHandler EditorValueChanged
    {
        add { editorValueChanged += value; }
        remove { editorValueChanged -= value; }
    }

    #region IEditorControl Members

    public event EventHandler<EditorEventArgs> EditorDoubleClicked
    {
        add { editorDoubleClicked += value; }
        remove { editorDoubleClicked -= value; }
    }

    public void OnMouseEditorDoubleClicked(object sender , MouseEventArgs e)
    {
        if (editorDoubleClicked != null)
            editorDoubleClicked(this, new EditorEventArgs());
    }

    private event EventHandler<EditorEventArgs> editorDoubleClicked;
    #endregion

    public IInverter Inverter { get; set; }

    public InverterSetting Setting { get; set; }

    public ViewEditor ViewEditor { get; protected set; }

    /// <summary>
    /// Setting true tints the box light green and notifies listeners. Setting false restores the
    /// window colour and raises nothing.
    /// </summary>
    public bool HasChanged
    {
        get { return hasChanged; }
        protected set
        {
            hasChanged = value;
            BackColor = value ? Color.LightGreen : Color.FromKnownColor( KnownColor.Window );
            if ( value && editorValueChanged != null )
                editorValueChanged( this , EventArgs.Empty );
        }
    }

    public bool IsUpdating { get; set; }
    public bool AutoUpdate { get; set; }

    #region Constructor

    public SingleRangeEditor()
    {
        SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                  ControlStyles.DoubleBuffer , true );
        UpdateStyles();
    }

    #endregion

    public void InitializeEditor( IInverter inverter , InverterSetting setting ,
                                  ViewEditor viewEditor)
    {
        // Set Properties
        if ( Inverter != null )
            Inverter.SettingChanged -= OnSettingChanged;
        // The handler was detached from any previous inverter just above, so calling
        // InitializeEditor again does not leave this editor listening to an old inverter.
        Inverter = inverter;
        Setting = setting;
        ViewEditor = viewEditor;

        //Setting Up Editor
        Height = 1;

        // Without a NumericRangeConstraint, only the lower bound is fixed at zero and Maximum
        // keeps the control's current value.
        var constraint = Setting.Constraint as NumericRangeConstraint;
        if ( constraint != null )
        {
            Maximum = (decimal)constraint.Maximum;
            Minimum = (decimal)constraint.Minimum;
        }
        else
        {
            Minimum = 0;
        }

        DecimalPlaces = 2;


        //Add Event Handlers
        ValueChanged += OnValueChanged;
        // Removing the handler before adding it keeps a single double-click subscription when
        // InitializeEditor runs more than once.
        MouseDoubleClick -= OnMouseEditorDoubleClicked;
        MouseDoubleClick += OnMouseEditorDoubleClicked;



        if ( Inverter != null )
        {
            Inverter.SettingChanged += OnSettingChanged;

            // The current value is loaded with setChanged false, so a freshly opened editor shows
            // no pending change.
            object value = Inverter.GetSettingValueValue(Setting.ID);
            if ( value != null) { SetEditorValue( value , false ); }
        }
    }

    protected override void Dispose( bool disposing )
    {
        // Unsubscribing stops the inverter from calling into this control after it is disposed.
        if ( disposing && Inverter != null )
            Inverter.SettingChanged -= OnSettingChanged;
        base.Dispose( disposing );
    }

    protected override void OnMouseUp( MouseEventArgs e )
    {
        base.OnMouseUp( e );
        SendUpdatedValue();
    }

    protected override void OnLeave( EventArgs e )
    {
        base.OnLeave( e );

        SendUpdatedValue();
    }

    /// <summary>
    /// Performs updating inverter based on HasChanged bool
    /// </summary>
    protected virtual void SendUpdatedValue()
    {
        // Nothing is sent while AutoUpdate is off, no inverter is attached, or the value has not
        // been edited.
        if ( hasChanged && AutoUpdate && Inverter != null )
        {
            Inverter.UpdateSetting( Setting.ID , Value , true );
            HasChanged = false;

            if ( editorValueChanged != null )
                editorValueChanged( this , EventArgs.Empty );
        }
    }

    public virtual void SetEnabled(bool enabled) { Enabled = enabled; }

    private delegate void SetValueDelegate(object value, bool setChanged);

    public void SetEditorValue(object value , bool setChanged)
    {
        if ( value != null )
        {
            IsUpdating = true;
            // IsUpdating is already set, so the Value assignments below, which fire ValueChanged,
            // are ignored by OnValueChanged.
            HasChanged = setChanged;
            decimal decValue = Convert.ToDecimal(value);
            // Out-of-range input is clamped and shown in red, overriding the colour HasChanged
            // just set. With Minimum 0 and Maximum 10, a value of 12 is shown as 10 on a red
            // background.
            if ( decValue < Minimum )
            {
                BackColor = Color.Red;
                Value = Minimum;
            }
            else if ( decValue > Maximum )
            {
                BackColor = Color.Red;
                Value = Maximum;
            }
            else
            {
                Value = decValue;
            }

            IsUpdating = false;
        }
        else
        {
            // A null value leaves Value unchanged and only turns the box red.
            BackColor = Color.Red;
        }
    }

    public object GetEditorValue() { return Value; }

    public string CommandInfo { get; set; }


    protected virtual void OnSettingChanged(object sender ,
                                            InverterSettingChangedEventArgs e)
    {
        // The inverter reports changes to every setting, so only events for this editor's setting
        // are applied.
        if ( e.Setting.IsIDEqual( Setting.ID ) )
        {
            if ( InvokeRequired )
            {
                // When the event arrives off the UI thread, the same SetEditorValue call is
                // marshalled to the control's thread with Invoke, which blocks until it has run.
                SetValueDelegate create = SetEditorValue;
                Invoke( create , e.NewValue , e.SetChanged );
                return;
            }
            SetEditorValue( e.NewValue , e.SetChanged );
        }
    }

    protected virtual void OnValueChanged(object sender , EventArgs e)
    {
        if ( IsUpdating ) { return;}

        HasChanged = true;
    }

    /// <summary>
    /// Unlike SendUpdatedValue, this ignores AutoUpdate and leaves HasChanged set.
    /// </summary>
    public virtual void UpdateInverter()
    {
        if ( Inverter != null && HasChanged )
        {
            Inverter.UpdateSetting( Setting.ID , GetEditorValue() );
        }
    }

    public virtual bool Deserialize(XmlNode node)
    {
        if ( node != null )
        {
            // Properties are read from the node's properties child. True is returned for any
            // non-null node.
            XmlAttributeHelper.AssignProperties( this , node.SelectSingleNode("properties") );

            return true;
        }
        return false;
    }
}
}
