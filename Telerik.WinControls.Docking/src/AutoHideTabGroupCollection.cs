/*
 * Keeps a list of auto-hide tab groups in step with the tab items shown on one auto-hide tab
 * strip. Add and Insert store the group, hand it the strip, create one AutoHideTabItem per tab
 * tagged with that tab, then raise GroupAdded. RemoveAt, Remove and Clear find the strip items
 * whose Tag is one of the group's tabs and drop them. The strip's visibility is recomputed after
 * each of these, so a strip left with no items is hidden.
 */
namespace Telerik.WinControls.Docking
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    /// <summary>
    /// AutoHideTabGroup
    /// </summary>
    public sealed class AutoHideTabGroupCollection : IList<AutoHideTabGroup>
    {
        /// <summary>
        /// Tab item whose text and image layout depends on the dock side given at construction.
        /// </summary>
        internal class AutoHideTabItem : Telerik.WinControls.UI.TabItem
        {
            DockStyle dockStyle;

            public AutoHideTabItem(string text, DockStyle dockStyle)
                : base(text)
            {
                this.dockStyle = dockStyle;
            }

            /// <summary>
            /// Reads and writes the rotation of the image primitive directly, so it overrides the
            /// angle chosen in CreateChildElements.
            /// </summary>
            public float AngleTransform
            {
                get
                {
                    return this.ImagePrimitive.AngleTransform;
                }
                set
                {
                    this.ImagePrimitive.AngleTransform = value;
                }
            }

            protected override void CreateChildElements()
            {
                base.CreateChildElements();
                if(ImagePrimitive != null)
                {
                    // A Top strip puts the text first and turns the image 180 degrees; Left,
                    // Right, Bottom and any other side put an unrotated image first.
                    if(dockStyle != DockStyle.Top)
                    {
                        this.TextImageRelation = TextImageRelation.ImageBeforeText;
                        ImagePrimitive.AngleTransform = 0;
                    }
                    else
                    {
                        this.TextImageRelation = TextImageRelation.TextBeforeImage;
                        ImagePrimitive.AngleTransform = 180;
                    }
                   
                    // SizeToFit makes the image scale to the tab's size.
                    ImagePrimitive.ImageScaling = Telerik.WinControls.Enumerations.ImageScaling.SizeToFit;
                }
            }
        }

        const int DEFAULT_SIZE = 25;

        List<AutoHideTabGroup> items;
        AutoHideContainer.AutoHideTabStrip tabStrip;
        /// <summary>
        /// Gap set on the first tab of a group when the strip already holds items, so adjacent
        /// groups are visibly separated.
        /// </summary>
        const int GROUP_OFFSET = 10;
        /// <summary>
        /// Backing delegates for the GroupAdded and GroupRemoved events below.
        /// </summary>
        AutoHideTabGroupHandler GroupAddedDelegate;
        AutoHideTabGroupHandler GroupRemovedDelegate;

        internal AutoHideTabGroupCollection(AutoHideContainer.AutoHideTabStrip tabStrip)
        {
            items = new List<AutoHideTabGroup>();
            this.tabStrip = tabStrip;
        }

        internal AutoHideContainer.AutoHideTabStrip TabStrip
        {
            get
            {
                return this.tabStrip;
            }
        }

        public event AutoHideTabGroupHandler GroupAdded
        {
            add
            {
                this.GroupAddedDelegate += value;
            }
            remove
            {
                this.GroupAddedDelegate -= value;
            }
        }

        public event AutoHideTabGroupHandler GroupRemoved
        {
            add
            {
                this.GroupRemovedDelegate += value;
            }
            remove
            {
                this.GroupRemovedDelegate -= value;
            }
        }

        #region IList<AutoHideTabGroup> Members

        public int IndexOf(AutoHideTabGroup item)
        {
            return items.IndexOf(item);
        }

        public void Insert(int index, AutoHideTabGroup item)
        {
            // The list is updated before the strip items are built and the event raised, so
            // handlers see the group both in the collection and on the strip.
            items.Insert(index, item);
            AddTabStripItem(item);
            if (this.GroupAddedDelegate != null)
                this.GroupAddedDelegate(this, new AutoHideTabGroupEventArgs(item));
        }

        public void RemoveAt(int index)
        {
            // The group is read before removal so the event can still carry it.
            AutoHideTabGroup g = items[index];
            RemoveTabStripItem(g);
            items.RemoveAt(index);

            if (this.GroupRemovedDelegate != null)
                this.GroupRemovedDelegate(this, new AutoHideTabGroupEventArgs(g));
        }

        public AutoHideTabGroup this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                // Replaces only the stored entry; the strip's items and the new group's TabStrip
                // are left as they are.
                items[index] = value;
            }
        }

        #endregion

        #region ICollection<AutoHideTabGroup> Members

        public void Clear()
        {
            // Removes from the front one group at a time; unlike RemoveAt, no GroupRemoved event
            // is raised.
            while (items.Count > 0)
            {
                RemoveTabStripItem(items[0]);
                items.RemoveAt(0);
            }
        }

        public bool Contains(AutoHideTabGroup item)
        {
            return items.Contains(item);
        }

        public void CopyTo(AutoHideTabGroup[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(AutoHideTabGroup item)
        {
            // Strip items are removed and the event raised only when the group was found;
            // otherwise false is returned and the strip is unchanged.
            bool result = items.Remove(item);
            if(result)
                RemoveTabStripItem(item);

            if(result && this.GroupRemovedDelegate != null)
                this.GroupRemovedDelegate(this, new AutoHideTabGroupEventArgs(item));
            return result;
        }

        /// <summary>
        /// Explicit interface version repeating the public Remove's steps.
        /// </summary>
        bool ICollection<AutoHideTabGroup>.Remove(AutoHideTabGroup item)
        {
            bool result = items.Remove(item);
            if (result)
                RemoveTabStripItem(item);

            if (result && this.GroupRemovedDelegate != null)
                this.GroupRemovedDelegate(this, new AutoHideTabGroupEventArgs(item));
            return result;
        }

        #endregion

        #region IEnumerable<AutoHideTabGroup> Members

        public IEnumerator<AutoHideTabGroup> GetEnumerator()
        {
            // The list's enumerator is boxed and returned through the interface.
            return (IEnumerator<AutoHideTabGroup>)items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)items.GetEnumerator();
        }

        #endregion

        public void Add(AutoHideTabGroup item)
        {
            items.Add(item);
            AddTabStripItem(item);
            if (this.GroupAddedDelegate != null)
                this.GroupAddedDelegate(this, new AutoHideTabGroupEventArgs(item));
        }

        private void AddTabStripItem(AutoHideTabGroup item)
        {
            item.TabStrip = tabStrip;
            // Stays null when the strip is empty or the group has no tabs, so the first group
            // shown gets no gap.
            Padding? m = null;

            if (tabStrip.Items.Count > 0 && item.Tabs.Count > 0)
            {
                // Left and Right strips stack tabs vertically, so the gap goes on top; otherwise
                // it goes on the left. A second group on a Left strip gets margin (0, 10, 0, 0) on
                // its first tab.
                if (tabStrip.Dock == DockStyle.Left || tabStrip.Dock == DockStyle.Right)
                    m = new Padding(0, GROUP_OFFSET, 0, 0);
                else
                    m = new Padding(GROUP_OFFSET, 0, 0, 0);
            }

            for (int i = 0; i < item.Tabs.Count; i++)
            {
                AutoHideTabItem ti = new AutoHideTabItem(item.Tabs[i].Content.Text, tabStrip.Dock);
                // The Tag links the strip item back to its tab; RemoveTabStripItem matches on it.
                ti.Tag = item.Tabs[i];
                ti.Image = ((IDockable)item.Tabs[i].Content).Image;
                if (i == 0 && m != null)
                    ti.Margin = m.Value;
                tabStrip.Items.Add(ti);
            }
            tabStrip.Visible = tabStrip.Items.Count > 0;
        }

        private void RemoveTabStripItem(AutoHideTabGroup item)
        {
            // A group with no tabs added nothing to the strip.
            if (item.Tabs.Count == 0)
                return;

            // Matches are collected first and removed afterwards, so removing items does not shift
            // the indexes the scan loop is walking.
            List<TabItem> list = new List<TabItem>();

            for (int i = 0; i < tabStrip.Items.Count; i++)
            {
                for (int j = 0; j < item.Tabs.Count; j++)
                {
                    // Compares references, so only the exact tab objects of this group match.
                    if (tabStrip.Items[i].Tag == (object)item.Tabs[j])
                        list.Add((TabItem)tabStrip.Items[i]);
                }
            }

            foreach (TabItem li in list)
            {
                tabStrip.Items.Remove(li);
            }
            tabStrip.Visible = tabStrip.Items.Count > 0;
        }
    }
}
