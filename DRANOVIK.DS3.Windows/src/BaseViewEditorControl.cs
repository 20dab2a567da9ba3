/*
 * Builds and hosts one editor for a view item, but only after security checks allow it. Initialize
 * undoes the previous editor's wiring and disposes the old child controls. It then looks up the
 * setting and, when the item's profile and the setting's read profile are both granted, creates
 * the editor by reflection, configures and enables it, and registers itself with the view control.
 * StoreValue later pushes the editor's value to the inverter. A double-click copies the setting ID
 * and shows a tooltip for users with the development profile.
 */
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Utilities.Xml;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using DRANOVIK.DS3.Utilities;
using DRANOVIK.DS3.Core;

namespace DRANOVIK.DS3.Windows
{
    public class BaseViewEditorControl : BaseViewItemControl, IViewEditorControl
    {
        /// <summary>
        /// Replaced on each development double-click by the tooltip that EditorToolTip.Set returns
        /// for the setting.
        /// </summary>
        protected ToolTip ToolTip = new ToolTip();
        #region implementation

        /// <summary>
        /// The same instance may be initialized again for another item. When either profile check
        /// fails, Item ends up null, no editor is created and IsAvailable stays false.
        /// </summary>
        public override void Initialize(IInverter inverter, IInverterType type, IViewTabControl viewControl, ViewItem item)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();

            // The handler is removed before ViewControl is reassigned below, so it comes off the
            // old view control and not the new one.
            if (Editor != null)
            {
                if (ViewControl != null)
                {
                    Editor.EditorValueChanged -= ViewControl.OnEditorValueChanged;
                }
                Editor.EditorDoubleClicked -= OnEditorDoubleClicked;
            }

            Inverter = inverter;
            ViewControl = viewControl;
            Item = item;
            Type = type;
            ViewEditor = Item as ViewEditor;
            Margin = new Padding(0);

            // Reset first, so a denied item or an instance that is not a Control leaves the
            // control unavailable.
            IsAvailable = false;

            var container = GetContainer();
            // A copy is taken before Clear empties the collection, so the removed children can
            // still be disposed afterwards.
            var oldControls = new Control[container.Controls.Count];
            container.Controls.CopyTo(oldControls, 0);
            container.Controls.Clear();
            foreach (var oldControl in oldControls)
            {
                oldControl.Dispose();
            }

            // Only items with an ID look up a setting. A null Setting skips the read-profile check
            // below and leaves the editor enabled.
            if (Item.ID != null)
            {
                Setting = Type.FindSupportedSetting(Inverter, Item.ID);
            }

            if (Context.Get<ISecurityManager>().IsProfileGranted(Item.Profile))
            {
                if (Setting == null || Context.Get<ISecurityManager>().IsProfileGranted(Setting.RequiredProfileRead))
                {
                    var instance = Activator.CreateInstance(Item.ControlType);

                    Editor = instance as IEditorControl;
                    if (Editor != null)
                    {
                        Editor.InitializeEditor(Inverter, Setting, ViewEditor);
                        // Enabled when there is no setting, or when the setting is writable and
                        // its write profile is granted. For example, a writable setting whose
                        // write profile is denied is shown read-only.
                        Editor.SetEnabled(Setting == null || (Setting.IsWritable && Context.Get<ISecurityManager>().IsProfileGranted(Setting.RequiredProfileWrite)));
                        Editor.EditorValueChanged += viewControl.OnEditorValueChanged;
                        Editor.EditorDoubleClicked += OnEditorDoubleClicked;
                    }
                    this.EditorDoubleClicked += OnEditorDoubleClicked;
                    
                    // One instance can be an editor, deserializable and a Control at once, so each
                    // role is checked separately.
                    var desializable = instance as IXmlDeserializable;
                    if (desializable != null)
                    {
                        desializable.Deserialize(Item.Xml);
                    }

                    var display = instance as Control;
                    if (display != null)
                    {
                        container.Controls.Add(display);
                        // Runs only once the display is hosted. An instance that is not a Control
                        // is never initialized, marked available or registered.
                        InitializeInternal();
                        IsAvailable = true;
                        ViewControl.RegisterEditorControl(this);
                    }
                }
                else
                {
                    Item = null;
                }
            }
            else
            {
                Item = null;
            }
        }

        protected override void InitializeInternal()
        {
            base.InitializeInternal();
        }

        #endregion


        #region events

        public event EventHandler<EditorEventArgs> EditorDoubleClicked;

        /// <summary>
        /// Acts only for the development profile. It copies the setting ID, then shows a tooltip at
        /// the control's top-right corner for 6000 ms, preferring the sender's CommandInfo over the
        /// ID.
        /// </summary>
        protected virtual void OnEditorDoubleClicked(object sender, EditorEventArgs e)
        {
            if (Context.Get<ISecurityManager>().IsProfileGranted("development"))
            {
                try
                {
                    Clipboard.SetText(Setting.ID);
                }
                catch
                {
                    // Any clipboard failure, for example the clipboard being held by another
                    // process, skips the copy and the tooltip.
                    return;
                }

                var x = ClientRectangle.Right;
                var y = ClientRectangle.Top;
                ToolTip = EditorToolTip.Set(Inverter, Setting.ID);
                var tipText = ((IEditorControl)sender).CommandInfo;
                ToolTip.Show(tipText ?? Setting.ID, this, x, y, 6000);
            }
        }
        #endregion

        #region properties
        public virtual void SetBackColor(Color color)
        {

        }

        public ViewEditor ViewEditor
        {
            get;
            protected set;
        }

        public InverterSetting Setting 
        { 
            get;
            protected set;
        }

        public IEditorControl Editor
        {
            get;
            protected set;
        }
        #endregion


        #region IViewEditorControl
        /// <summary>
        /// Does nothing when no editor was created.
        /// </summary>
        public virtual void StoreValue()
        {
            if (Editor != null)
            {
                Editor.UpdateInverter();
            }
        }

        public bool IsAvailable 
        {
            get;
            protected set;
        }
        #endregion
    }
}
