/*
 * Builds a container control for a view group. Initialize checks the group's profile with the
 * security manager, creates one child control per child item, and adds the children in a single
 * batched layout pass. Each child's control type comes from its SkinType or, failing that, from
 * the kind of item, and nested View items get no control. A child is kept only if its Item is
 * still set after its own Initialize. This group clears its own Item when no child survives, so an
 * empty group reports itself to its parent in the same way. ItemsVisible is shared state that both
 * new and existing children follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Text;

using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Views;
using System.Xml;

namespace DRANOVIK.DS3.Windows
{
    public class BaseViewGroupControl : BaseViewItemControl
    {
        #region IViewControl Members

        public override void Initialize(IInverter inverter, IInverterType type, IViewTabControl viewControl, ViewItem item)
        {
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer together draw through an off-screen
            // buffer to cut flicker, and UpdateStyles applies them.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);                
            UpdateStyles();

            Inverter = inverter;
            Type = type;
            ViewControl = viewControl;
            Item = item;
            // Group is null if the item is not a ViewGroup, and the loop below then fails once the
            // profile is granted, so callers must pass a ViewGroup.
            Group = item as ViewGroup;
            this.Dock = DockStyle.Fill;

            var items = new List<IViewItemControl>();

            // Without the granted profile no children are built, so the group ends with Item set
            // to null.
            if (Context.Get<ISecurityManager>().IsProfileGranted(Item.Profile))
            {
                foreach (ViewItem viewItem in Group.Items)
                {
                    var controlType = viewItem.SkinType;
                    if (controlType == null)
                    {
                        // The first matching test wins; a nested View maps to null and is skipped
                        // below.
                        if (viewItem is Core.Views.View)
                            controlType = null;
                        else if (viewItem is ViewGroup)
                            controlType = typeof(ViewGroupControl);
                        else if (viewItem is ViewTable)
                            controlType = typeof(ViewTableControl);
                        else if (viewItem is ViewEditor)
                            controlType = typeof(ViewEditorControl);
                        else
                            controlType = typeof(ViewItemControl);
                    }

                    if (controlType != null)
                    {
                        // The type needs a public parameterless constructor; a type that does not
                        // implement IViewItemControl yields null and is skipped.
                        var viewItemControl = Activator.CreateInstance(controlType) as IViewItemControl;
                        if (viewItemControl != null)
                        {
                            viewItemControl.Initialize(Inverter, Inverter.Type, viewControl, viewItem);
                            // A child that cleared its Item during Initialize, as this class does
                            // when it has nothing to show, is left out.
                            if (viewItemControl.Item != null)
                            {
                                items.Add(viewItemControl);
                            }
                        }
                    }
                }
            }

            if (items.Count > 0)
            {
                AddItems(items.ToArray());

                InitializeInternal();
            }
            else
                Item = null;
        }

        #endregion

        #region Group

        public ViewGroup Group { get; set; }

        #endregion

        #region Items visibility

        public virtual void AddItem(IViewItemControl item)
        {
            var items = GetContainer();
            // Suspending both the container and this control batches the layout work into one pass
            // when ResumeLayout runs.
            items.SuspendLayout();
            this.SuspendLayout();

            Control control = item as Control;
            // The item must derive from Control or this line throws; new controls take the group's
            // current ItemsVisible, which stays false until it is set, so they start hidden.
            control.Visible = ItemsVisible;
            items.Controls.Add(control);

            items.ResumeLayout();
            this.ResumeLayout();
        }

        public virtual void AddItems(IViewItemControl[] items)
        {
            var container = GetContainer();
            container.SuspendLayout();
            this.SuspendLayout();

            foreach (var item in items)
            {
                // The direct cast throws InvalidCastException for an item that is not a Control.
                var control = (Control)item;
                control.Visible = ItemsVisible;
                container.Controls.Add(control);
            }

            container.ResumeLayout();
            this.ResumeLayout();
        }

        public bool ItemsVisible { get; protected set; }

        /// <summary>
        /// Records the state first so items added later by AddItem or AddItems match it, then
        /// toggles every control already in the container.
        /// </summary>
        protected virtual void SetVisibility(bool visible)
        {
            ItemsVisible = visible;

            var items = GetContainer();
            items.SuspendLayout();
            this.SuspendLayout();

            // The parent is suspended too, so it lays out once for the whole batch of visibility
            // changes rather than once per child.
            if (this.Parent != null)
                this.Parent.SuspendLayout();
            foreach (Control control in items.Controls)
                control.Visible = visible;
            if (this.Parent != null)
                this.Parent.ResumeLayout();
            
            items.ResumeLayout();
            this.ResumeLayout();
        }

        #endregion

        #region Deserialize

        public override bool Deserialize(XmlNode node)
        {
            // The profile attribute is read only when the base deserialization succeeds; Item must
            // be set by then, and its Profile is the value Initialize passes to IsProfileGranted.
            if (base.Deserialize(node))
            {                
                Item.Profile = Utilities.Xml.XmlAttributeHelper.GetString(node, "profile");

                return true;
            }
            else
                return false;
        }

        #endregion
    }
}
