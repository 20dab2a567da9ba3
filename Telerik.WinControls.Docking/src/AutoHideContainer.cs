/*
 * Hosts four edge tab strips (keyed Left, Right, Top and Bottom in a dictionary), a content area
 * and a popup panel that slides out to show the content of one auto-hidden tab. PerformLayoutList
 * mirrors a layout list into a tab group on the strip for its hide position and moves its
 * auto-hide items into the popup. Hovering a tab stores that tab item in the hover timer's Tag. On
 * the tick, the popup is sized and shown for that tab, or, when the Tag is null, the popup is
 * hidden or a message filter is installed that restarts the timer once the mouse leaves the popup.
 * A WM_MOUSEACTIVATE outside the strips hides the popup. The custom control collection makes
 * child-control changes no-ops once the handle exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Containers;
using Telerik.WinControls.UI;

namespace Telerik.WinControls.Docking
{
    [ToolboxItem(false)]
    public class AutoHideContainer : ContainerControlBase
    {
        #region Public AutoHide Client Stuff

        #region Constructor
        /// <summary>
        /// All children are added here, while the handle does not yet exist, so
        /// AutoHideControlCollection still forwards the Add calls. Each strip goes through
        /// BeginInit/EndInit before it is added.
        /// </summary>
        public AutoHideContainer()
        {
            popup = new AutoHidePanel();
            popup.Activate += new EventHandler(popup_Activate);
            dockContainer = new AutoHideContent();
            this.Controls.Add(dockContainer);
            // Every other member looks up strips by these exact key strings. An unknown key makes
            // the dictionary indexer throw.
            tabStripHashTable = new Dictionary<string, AutoHideTabStrip>(AUTOHIDE_STRIPS_COUNT);
            tabStripHashTable.Add("Left", new AutoHideTabStrip(DockStyle.Left));
            // initializes the instance
            tabStripHashTable["Left"].BeginInit();
            tabStripHashTable["Left"].EndInit();
            this.Controls.Add(tabStripHashTable["Left"]);
            tabStripHashTable.Add("Right", new AutoHideTabStrip(DockStyle.Right));
            // initializes the instance
            tabStripHashTable["Right"].BeginInit();
            tabStripHashTable["Right"].EndInit();
            this.Controls.Add(tabStripHashTable["Right"]);
            tabStripHashTable.Add("Top", new AutoHideTabStrip(DockStyle.Top));
            // initializes the instance
            tabStripHashTable["Top"].BeginInit();
            tabStripHashTable["Top"].EndInit();
            this.Controls.Add(tabStripHashTable["Top"]);	        
            tabStripHashTable.Add("Bottom", new AutoHideTabStrip(DockStyle.Bottom));
            // initializes the instance
            tabStripHashTable["Bottom"].BeginInit();
            tabStripHashTable["Bottom"].EndInit();
            this.Controls.Add(tabStripHashTable["Bottom"]);
            // All four strips share the same three handlers. The handlers find the strip that
            // raised an event through the tab item's element tree.
            foreach (AutoHideTabStrip tabstrip in tabStripHashTable.Values)
            {
                tabstrip.TabStripElement.TabClicked += new TabEventHandler(TabStripElement_TabClicked);
                tabstrip.TabStripElement.TabHovered += new TabEventHandler(TabStripElement_TabHovered);
                tabstrip.TabStripElement.TabSelected += new TabEventHandler(TabStripElement_TabSelected);
            }
            // The 300 ms interval is the delay between a hover change and the popup being shown or
            // hidden. The tick stops the timer, so each Start yields one tick.
            hoverTimer = new Timer();
            hoverTimer.Interval = 300;
            hoverTimer.Tick += new EventHandler(hoverTimer_Tick);
        }

        /// <summary>
        /// When the popup reports activation, records as activeTab the tab item whose AutoHideTab
        /// wraps the popup's current content.
        /// </summary>
        private void popup_Activate(object sender, EventArgs e)
        {
            ActivateTab(popup.Tab.Content);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Handlers are detached with newly created delegates, which still removes them because
        /// delegate equality compares target and method. The message filter is removed only if one
        /// was ever created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (AutoHideTabStrip tabstrip in tabStripHashTable.Values)
                {
                    tabstrip.TabStripElement.TabClicked -= new TabEventHandler(TabStripElement_TabClicked);
                    tabstrip.TabStripElement.TabHovered -= new TabEventHandler(TabStripElement_TabHovered);
                    tabstrip.TabStripElement.TabSelected -= new TabEventHandler(TabStripElement_TabSelected);
                    tabstrip.Dispose();
                }
                hoverTimer.Stop();
                hoverTimer.Tick -= new EventHandler(hoverTimer_Tick);
                hoverTimer.Dispose();
                if (filter != null)
                    Application.RemoveMessageFilter(filter);
                this.popup.Activate -= new EventHandler(popup_Activate);
                this.popup.Dispose();
                this.dockContainer.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised only through OnStateChanged, which skips the call when there are no subscribers.
        /// </summary>
        internal event AutoHideEventHandler StateChanged;
        #endregion

        #region Tab Groups

        internal AutoHideTabGroupCollection LeftTabGroups
        {
            get
            {
                return tabStripHashTable["Left"].TabGroups;
            }
        }

        internal AutoHideTabGroupCollection RightTabGroups
        {
            get
            {
                return tabStripHashTable["Right"].TabGroups;
            }
        }

        internal AutoHideTabGroupCollection TopTabGroups
        {
            get
            {
                return tabStripHashTable["Top"].TabGroups;
            }
        }

        internal AutoHideTabGroupCollection BottomTabGroups
        {
            get
            {
                return tabStripHashTable["Bottom"].TabGroups;
            }
        }

        /// <summary>
        /// Accepts only the four position keys. Any other string makes the dictionary throw
        /// KeyNotFoundException.
        /// </summary>
        internal AutoHideTabGroupCollection this[string position]
        {
            get
            {
                if (tabStripHashTable[position] != null)
                    return tabStripHashTable[position].TabGroups;
                return null;
            }
        }

        /// <summary>
        /// Builds a new collection on every read. Each entry is a fresh AutoHideTab around an
        /// existing tab's content, and all entries sit in one new group whose TabStrip is the last
        /// enumerated strip that held a tab.
        /// </summary>
        internal AutoHideTabCollection Tabs
        {
            get
            {
                AutoHideTabGroup tabGroup = new AutoHideTabGroup();
                AutoHideTabCollection tabs = new AutoHideTabCollection(tabGroup);
                foreach (AutoHideTabStrip tabstrip in tabStripHashTable.Values)
                {
                    for (int i = 0; i < tabstrip.TabGroups.Count; ++i)
                    {
                        for (int j = 0; j < tabstrip.TabGroups[i].Tabs.Count; ++j)
                        {
                            tabGroup.TabStrip = tabstrip;
                            tabs.Add(new AutoHideTab(tabstrip.TabGroups[i].Tabs[j].Content));
                        }
                    }
                }
                return tabs;
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Gives the popup the same parent as this container, so that both share one coordinate
        /// space. DockManager receives this container when it is a DockingManager, otherwise null.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            popup.Parent = this.Parent;
            popup.DockManager = this as DockingManager;
            base.OnParentChanged(e);
        }

        /// <summary>
        /// Swaps in the collection that ignores Add, AddRange, Remove, RemoveByKey and Clear once
        /// the handle has been created.
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new AutoHideControlCollection(this);
        }

        /// <summary>
        /// Repositions only a visible popup. It starts from this container's Bounds, which are in
        /// parent coordinates like the popup's, minus each visible strip's thickness. It then keeps
        /// the popup's current width or height on its docked side. Example: bounds 0,0,600,400 with
        /// a visible 25-pixel left strip and a left-docked popup 200 wide gives left 25 and right
        /// 225, so the popup gets 25,0,200,400.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (popup.Visible)
            {
                Rectangle rect = this.Bounds;

                int left = tabStripHashTable["Left"].Visible ? rect.Left + tabStripHashTable["Left"].Width : rect.Left;
                int top = tabStripHashTable["Top"].Visible ? rect.Top + tabStripHashTable["Top"].Height : rect.Top;
                int right = tabStripHashTable["Right"].Visible ? rect.Right - tabStripHashTable["Right"].Width : rect.Right;
                int bottom = tabStripHashTable["Bottom"].Visible ? rect.Bottom - tabStripHashTable["Bottom"].Height : rect.Bottom;

                switch (popup.Dock)
                {
                    case DockStyle.Bottom:
                        top = bottom - popup.Height;
                        break;
                    case DockStyle.Left:
                        right = left + popup.Width;
                        break;
                    case DockStyle.Right:
                        left = right - popup.Width;
                        break;
                    case DockStyle.Top:
                        bottom = top + popup.Height;
                        break;
                }
                popup.Bounds = new Rectangle(left, top, right - left, bottom - top);
            }
        }
        // Window messages.
        private const int WM_MOUSEACTIVATE = 0x21;
        /// <summary>
        /// The cursor is tested against each strip in this control's client coordinates, which is
        /// the space the strips' Bounds use. If it is over none of them, a visible popup is hidden
        /// and activeTab is cleared. The message always continues to the base WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                bool hide = true;
                // mouse is over some active panel so don't hide it
                foreach (AutoHideTabStrip tabstrip in tabStripHashTable.Values)
                {
                    if (tabstrip.HitTest(PointToClient(Control.MousePosition)))
                    {
                        hide = false;
                        break;
                    }
                }
                if (hide)
                {
                    if (popup.Visible)
                        popup.Hide();
                    activeTab = null;
                }
            }
            base.WndProc(ref m);
        }
        #endregion

        #region Internal Members

        #region Properties

        /// <summary>
        /// Sets the theme on every strip. The popup presenter's theme is assigned inside the loop,
        /// so it receives the same value once per strip.
        /// </summary>
        internal string AutoHideThemeName
        {
            set
            {
                foreach (AutoHideTabStrip tabstrip in tabStripHashTable.Values)
                {
                    tabstrip.ThemeName = value;
                    this.popup.presenter.ThemeName = value;
                }
            }
        }

        /// <summary>
        /// Recreates the content area when the field is null, although the Controls.Add call is
        /// then ignored if the handle already exists. The setter casts, so a DockSite that is not
        /// an AutoHideContent throws InvalidCastException.
        /// </summary>
        protected DockSite DockingSite
        {
            get
            {
                if (dockContainer == null)
                {
                    dockContainer = new AutoHideContent();
                    this.Controls.Add(dockContainer);
                }
                return dockContainer;
            }
            set
            {
                dockContainer = (AutoHideContent)value;
            }
        }

        #region Layout Interface
        /// <summary>
        /// Synchronises one layout list with the strips. If a tab group is already tagged with this
        /// list, it hides the popup, drops tabs whose content is no longer AutoHide, appends tabs
        /// for new AutoHide content, and returns. Otherwise, if any item is AutoHide, it builds a
        /// new group for the list.
        /// </summary>
        internal void PerformLayoutList(LayoutList list)
        {
            foreach (AutoHideTabStrip tabstrip in tabStripHashTable.Values)
            {
                for (int j = 0; j < tabstrip.TabGroups.Count; ++j)
                {
                    // Tag holds the LayoutList the group was built from (set further down) and is
                    // compared by reference.
                    if (tabstrip.TabGroups[j].Tag == list)
                    {
                        // untoggle the popup in case we are active
                        if (popup.Visible)
                            popup.Visible = false;
                        // 1st check all tabgroups controls for content that is removed from layoutlist.
                        for (int k = 0; k < list.Count; ++k)
                        {
                            // Content that has left AutoHide state loses its tab. If that empties
                            // the group, the group is removed and the scan of the list stops at
                            // once, because index j no longer refers to it.
                            if (list[k].DockState != DockState.AutoHide)
                            {
                                for (int m = 0; m < tabstrip.TabGroups[j].Tabs.Count; ++m)
                                {
                                    if ((object)list[k] == tabstrip.TabGroups[j].Tabs[m].Content)
                                    {
                                        tabstrip.TabGroups[j].Tabs.RemoveAt(m);
                                        break;
                                    }
                                }
                                if (tabstrip.TabGroups[j].Tabs.Count == 0)
                                {
                                    tabstrip.TabGroups.RemoveAt(j);
                                    break;
                                }
                                if (tabstrip.TabGroups.Count == 0)
                                {
                                    break;
                                }
                            }

                            // 2nd check the rest of the controls and see if any new autohide content is added.
                            else
                            {
                                // AutoHide content that has no tab yet gets one appended here.
                                // Unlike the new-group path below, it is not hidden or moved into
                                // the popup here.
                                bool exists = false;
                                for (int n = 0; n < tabstrip.TabGroups[j].Tabs.Count; ++n)
                                {
                                    if ((object)list[k] == tabstrip.TabGroups[j].Tabs[n].Content)
                                    {
                                        exists = true;
                                        break;
                                    }
                                }
                                if (!exists)
                                {
                                    AutoHideTab tab = new AutoHideTab((Control)list[k]);
                                    tab.LayoutList = list;
                                    tabstrip.TabGroups[j].Tabs.Add(tab);
                                }
                            }
                        }
                        // Once a matching group has been processed, no new group is created for
                        // this list.
                        return;
                    }
                }
            }
            // 3rd lets see if no other layout list contains form in autohide mode.
            bool isAutoHide = false;
            // A list with no AutoHide item leaves the strips unchanged.
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].DockState == DockState.AutoHide)
                {
                    isAutoHide = true;
                    break;
                }
            }
            if (!isAutoHide)
                return;

            // 4th create new tabgroup and fill it with controls.
            AutoHideTabGroup tabGroup = new AutoHideTabGroup();
            AutoHideTabGroupCollection tabGroupCollection = null;
            // Any HidePosition other than the four sides, such as Fill, places the group on the
            // left strip.
            switch (list.HidePosition)
            {
                case DockPosition.Left:
                    tabGroupCollection = this["Left"];
                    break;
                case DockPosition.Right:
                    tabGroupCollection = this["Right"];
                    break;
                case DockPosition.Top:
                    tabGroupCollection = this["Top"];
                    break;
                case DockPosition.Bottom:
                    tabGroupCollection = this["Bottom"];
                    break;
                default:
                    tabGroupCollection = this["Left"];
                    break;
            }
            // The group takes its TabStrip from the target collection before any tab is added to
            // it.
            tabGroup.TabStrip = tabGroupCollection.TabStrip;
            // store reference to the list
            tabGroup.Tag = list;
            for (int i = 0; i < list.Count; ++i)
            {
                // Hidden items get no tab. Every other item is forced into AutoHide state, gets a
                // tab, is made invisible and, outside the designer, is reparented into the popup
                // so it can be shown there later.
                if (list[i].DockState == DockState.Hidden)
                {
                    continue;
                }
                ((ISupportDockingInternal)list[i]).SetState(DockState.AutoHide);
                AutoHideTab tab = new AutoHideTab((Control)list[i]);
                tab.LayoutList = list;
                tabGroup.Tabs.Add(tab);
                ((Control)list[i]).Visible = false;
				if (!this.DesignMode)
				{
					this.popup.Controls.Add((Control)list[i]);
				}
            }

            // always rebuild since it a new tabgroup
            list.BuildList = false;
            // The group is added to its strip only after its tabs and Tag are in place.
            tabGroupCollection.Add(tabGroup);
        }

        /// <summary>
        /// Finds the tab item whose Tag is the AutoHideTab wrapping this content and stores it as
        /// activeTab. It stops at the first match and leaves activeTab unchanged when nothing
        /// matches.
        /// </summary>
        private void ActivateTab(Control content)
        {
            foreach (AutoHideTabStrip tabStrip in this.tabStripHashTable.Values)
            {
                for (int j = 0; j < tabStrip.TabGroups.Count; ++j)
                {
                    for (int k = 0; k < tabStrip.TabGroups[j].Tabs.Count; ++k)
                    {
                        if (content == tabStrip.TabGroups[j].Tabs[k].Content)
                        {
                            foreach (TabItem tab in tabStrip.Items)
                            {
                                if (tab.Tag == tabStrip.TabGroups[j].Tabs[k])
                                {
                                    this.activeTab = tab;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Methods
        internal bool PopupVisible
        {
            get
            {
                return this.popup.Visible;
            }
        }


        internal void HidePopup()
        {
            if (popup.Visible)
                popup.Hide();
        }


        /// <summary>
        /// Concatenates popup.HiddenControls followed by popup.Controls into one array, and returns
        /// null rather than an empty array when both are empty. Example: 2 hidden and 3 shown
        /// controls give 5 entries, with the hidden ones at indexes 0 and 1.
        /// </summary>
        internal Control[] AutoHideDockables
        {
            get
            {
                Control[] dockables = new Control[popup.HiddenControls.Count + popup.Controls.Count];
                int i = 0;
                for (; i < popup.HiddenControls.Count; ++i)
                {
                    dockables[i] = (Control)popup.HiddenControls[i];
                }
                int j = 0;
                for (; j < popup.Controls.Count; ++j)
                {
                    dockables[i + j] = popup.Controls[j];
                }
                if (i == 0 && j == 0)
                {
                    return null;
                }
                return dockables;
            }
        }

        /// <summary>
        /// Null whenever the popup has no tab assigned.
        /// </summary>
        internal Control PopupContent
        {
            get
            {
                if (popup.Tab != null)
                    return popup.Tab.Content;
                return null;
            }
        }

        /// <summary>
        /// Sets activeTab like ActivateTab. It then hides a visible popup and starts the hover
        /// timer with activeTab as its Tag. The tick therefore shows the popup for that tab, and
        /// because the tab equals activeTab, the popup becomes active and its content takes focus.
        /// </summary>
        internal void ActivateContent(Control content)
        {
            foreach (AutoHideTabStrip tabStrip in this.tabStripHashTable.Values)
            {
                for (int j = 0; j < tabStrip.TabGroups.Count; ++j)
                {
                    for (int k = 0; k < tabStrip.TabGroups[j].Tabs.Count; ++k)
                    {
                        if (content == tabStrip.TabGroups[j].Tabs[k].Content)
                        {
                            foreach (TabItem tab in tabStrip.Items)
                            {
                                if (tab.Tag == tabStrip.TabGroups[j].Tabs[k])
                                {
                                    this.activeTab = tab;
                                    break;
                                }
                            }
                            if (this.activeTab != null)
                            {
                                // simulate activation
                                if (popup.Visible)
                                    popup.Hide();
                                hoverTimer.Tag = this.activeTab;
                                hoverTimer.Start();
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes only IDockable controls from the popup. The index advances only when nothing was
        /// removed, so no control is skipped after a removal shifts the rest. Afterwards the groups
        /// and tab items on all four strips are emptied.
        /// </summary>
        internal void AutoHideClear()
        {
            if (popup != null)
            {
                int i = 0;
                while (i < popup.Controls.Count)
                {
                    if (popup.Controls[i] is IDockable)
                    {
                        popup.Controls.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            tabStripHashTable["Left"].TabGroups.Clear();
            tabStripHashTable["Left"].Items.Clear();
            tabStripHashTable["Right"].TabGroups.Clear();
            tabStripHashTable["Right"].Items.Clear();
            tabStripHashTable["Top"].TabGroups.Clear();
            tabStripHashTable["Top"].Items.Clear();
            tabStripHashTable["Bottom"].TabGroups.Clear();
            tabStripHashTable["Bottom"].Items.Clear();
        }

        /// <summary>
        /// Applies one color to all four strips and, when it exists, to the popup.
        /// </summary>
        internal void SetAutoHideBackColor(Color color)
        {
            tabStripHashTable["Left"].BackColor = color;
            tabStripHashTable["Right"].BackColor = color;
            tabStripHashTable["Top"].BackColor = color;
            tabStripHashTable["Bottom"].BackColor = color;
            if (popup != null)
            {
                popup.BackColor = color;
            }
        }
        #endregion

        #region Event Management

        internal virtual void OnStateChanged(AutoHideEventArgs e)
        {
            if (StateChanged != null)
                StateChanged(this, e);
        }


        /// <summary>
        /// TabGroup reads through to the wrapped tab, so it returns the tab's group at the time of
        /// reading. It throws NullReferenceException if the arguments were built with a null tab.
        /// </summary>
        internal class AutoHideEventArgs : EventArgs
        {
            #region Private Fields
            private AutoHideTab tab;
            private DockState dockState;
            #endregion

            #region Constructor

            public AutoHideEventArgs(AutoHideTab tab, DockState dockState)
            {
                this.tab = tab;
                this.dockState = dockState;
            }
            #endregion

            #region Properties

            public AutoHideTab AutoHideTab
            {
                get
                {
                    return tab;
                }
            }


            public AutoHideTabGroup TabGroup
            {
                get
                {
                    return tab.AutoHideTabGroup;
                }
            }

            public DockState DockState
            {
                get
                {
                    return dockState;
                }
            }
            #endregion
        }
        #endregion

        #region Tab Interface

        /// <summary>
        /// Returns Rectangle.Empty when the tab's Tag is not an AutoHideTab. Otherwise it starts
        /// from the area inside the visible strips and keeps only HiddenSize along the axis away
        /// from the tab's strip. A zero HiddenSize dimension, or one larger than DockingSite, falls
        /// back to a third of this container's size. Example: a 900x600 container, HiddenSize 0x0
        /// and a Bottom strip give a height of 200, so top becomes bottom minus 200.
        /// </summary>
        private Rectangle GetPopupRectangle(TabItem tab)
        {
            AutoHideTab autoHideTab = tab.Tag as AutoHideTab;
            if (autoHideTab == null)
                return Rectangle.Empty;

            Rectangle panelRect = this.Bounds;

            int left = tabStripHashTable["Left"].Visible ? panelRect.Left + tabStripHashTable["Left"].Width : panelRect.Left;
            int top = tabStripHashTable["Top"].Visible ? panelRect.Top + tabStripHashTable["Top"].Height : panelRect.Top;
            int right = tabStripHashTable["Right"].Visible ? panelRect.Right - tabStripHashTable["Right"].Width : panelRect.Right;
            int bottom = tabStripHashTable["Bottom"].Visible ? panelRect.Bottom - tabStripHashTable["Bottom"].Height : panelRect.Bottom;


            Size size = autoHideTab.HiddenSize;
            if (size.Width == 0 || autoHideTab.HiddenSize.Width > this.DockingSite.Width)
            {
                size.Width = this.Bounds.Width / 3;
            }
            if (size.Height == 0 || autoHideTab.HiddenSize.Height > this.DockingSite.Height)
            {
                size.Height = this.Bounds.Height / 3;
            }

            // The owning strip is the host control of the tab's element tree, and its Dock chooses
            // which edge the popup grows from.
            switch (((AutoHideTabStrip)tab.ElementTree.Control).Dock)
            {
                case DockStyle.Bottom:
                    top = bottom - size.Height;
                    break;
                case DockStyle.Left:
                    right = left + size.Width;
                    break;
                case DockStyle.Right:
                    left = right - size.Width;
                    break;
                case DockStyle.Top:
                    bottom = top + size.Height;
                    break;
            }
            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Marks the clicked tab as activeTab. If the popup already holds content, that content is
        /// focused, and popup.Active records whether Focus succeeded.
        /// </summary>
        private void TabStripElement_TabClicked(object sender, TabEventArgs args)
        {
            activeTab = (TabItem)args.TabItem;
            if (popup.Tab != null && popup.Tab.Content != null)
                popup.Active = popup.Tab.Content.Focus();
        }

        /// <summary>
        /// On mouse enter, any pending mouse-move filter is removed and the tab is queued in the
        /// timer Tag. If the visible popup already shows this tab's content, the method returns
        /// without restarting the timer. Otherwise a visible popup is hidden with animation
        /// switched off only for that call. On mouse leave, the Tag becomes null, so the tick
        /// decides whether to hide.
        /// </summary>
        private void TabStripElement_TabHovered(object sender, TabEventArgs args)
        {
            if (args.TabItem.IsMouseOver)
            {
                Application.RemoveMessageFilter(filter);
                hoverTimer.Tag = args.TabItem;
                if (popup.Visible && popup.Tab != null && ((AutoHideTab)((TabItem)args.TabItem).Tag).Content == popup.Tab.Content)
                {
                    return;
                }
                popup.Animate = false;
                if (popup.Visible) popup.Hide();
                popup.Animate = true;
            }
            else
            {
                hoverTimer.Tag = null;
            }
            hoverTimer.Start();
        }

		void TabStripElement_TabSelected(object sender, TabEventArgs args)
		{
            // clear selection as we don't need actual tabs, but panels.
            ((AutoHideTabStrip)(args.TabItem.ElementTree.Control)).SelectedTab = null;
        }

        /// <summary>
        /// Stopping first makes every Start produce a single tick. The Tag set by hover, leave or
        /// ActivateContent decides whether this tick shows the popup or hides it.
        /// </summary>
        private void hoverTimer_Tick(object sender, EventArgs e)
        {
            hoverTimer.Stop();

            if (this.DesignMode)
            {
                // no hovering inside designer
                return;
            }

            if (hoverTimer.Tag != null)
            {
                // The popup takes the strip's Dock, the tab's AutoHideTab and computed bounds. It
                // is shown when hidden or when those bounds came back empty, and it becomes active
                // and focused only when this tab is activeTab.
                TabItem tab = (TabItem)hoverTimer.Tag;
                popup.Dock = ((AutoHideTabStrip)tab.ElementTree.Control).Dock;
                popup.Tab = tab.Tag as AutoHideTab;
                popup.Bounds = GetPopupRectangle(tab);
                if (!popup.Visible || popup.Bounds.IsEmpty)
                {
                    popup.Show();
                    popup.Active = (activeTab == tab);
                    if (popup.Active)
                    {
                        popup.Tab.Content.Focus();
                    }
                }
            }
            else
            {
                // if popup is still visible then don't try to hide, but start watching for proper position to start the timer again.
                if (popup.Visible && !popup.Bounds.Contains(popup.Parent.PointToClient(Control.MousePosition)))
                {
                    // An active popup (one holding focus after a click) stays open when the mouse
                    // moves away. Only an inactive popup is hidden.
                    if (!popup.Active)
                        popup.Hide();
                }
                else
                {
                    // go & watch the mouse move over parent window and hide popup
                    filter = new AutoHideMessageFilter(this);
                    // The field keeps only the newest filter, and that is the instance Dispose and
                    // TabHovered remove.
                    Application.AddMessageFilter(filter);
                }
            }
        }
        #endregion

        #region Private AutoHide Stuff
        /// <summary>
        /// Does nothing while the popup is resizing. Once a mouse move falls outside the visible
        /// popup, it unregisters itself and restarts the hover timer, whose tick then hides the
        /// popup if the Tag is null. It always returns false, so no message is swallowed.
        /// </summary>
        internal class AutoHideMessageFilter : IMessageFilter
        {
            private AutoHideContainer container;
            public AutoHideMessageFilter(AutoHideContainer container)
            {
                this.container = container;
            }
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == 0x200) // WM_MOUSEMOVE
                {
                    if (container.popup.IsResizing)
                    {
                        return false;
                    }
                    if (container.popup.Visible && !container.popup.Bounds.Contains(container.popup.Parent.PointToClient(Control.MousePosition)))
                    {
                        Application.RemoveMessageFilter(this);
                        container.hoverTimer.Start();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// A thin strip on one edge that starts hidden at 25x25. Its tab content area is collapsed
        /// so only tab headers show, and drag and drop are turned off.
        /// </summary>
        internal class AutoHideTabStrip : RadTabStrip
        {
            private const int DEFAULT_SIZE = 25;
            // margin top/bottom/left/right to the tabgroup.
            private const int GROUP_OFFSET = 10;
            #region Fields
            private Point downPoint = Point.Empty;
            private AutoHideTabGroupCollection tabGroups;
            private AutoHideContainer autoHideContainer;
            #endregion

            /// <summary>
            /// A static constructor, so the tab strip theme resource is registered once, before the
            /// first strip is created.
            /// </summary>
            static AutoHideTabStrip()
            {
                ThemeResolutionService.RegisterThemeFromStorage(
                    ThemeStorageType.Resource, "Telerik.WinControls.Docking.Resources.MtiTabStrip.xml");
            }

            public AutoHideTabStrip(DockStyle dockStyle)
            {
                this.Height = DEFAULT_SIZE;
                this.Width = DEFAULT_SIZE;
                this.ThemeName = "ControlDefault";
                this.TabStripElement.TabContent.Visibility = ElementVisibility.Collapsed;
                this.ShowOverFlowButton = false;
                this.AllowDragDrop = false;
                this.AllowDrop = false;
                this.Visible = false;
                this.Dock = dockStyle;
                tabGroups = new AutoHideTabGroupCollection(this);
                base.ParentChanged += new EventHandler(AutoHideTabStrip_ParentChanged);
            }
            public AutoHideTabGroupCollection TabGroups
            {
                get
                {
                    return tabGroups;
                }
            }

            public AutoHideContainer AutoHidePanel
            {
                get
                {
                    return autoHideContainer;
                }
            }

            /// <summary>
            /// Expects the point in the parent's client coordinates, because that is the space
            /// Bounds uses.
            /// </summary>
            public bool HitTest(Point point)
            {
                return this.Bounds.Contains(point);
            }

            /// <remarks>
            /// The size of the pane depends on its <see cref="Dock">docking</see>, 
            /// and is intentionally not user-settable through this property.
            /// </remarks>
            protected override Size DefaultSize
            {
                get { return new Size(DEFAULT_SIZE, DEFAULT_SIZE); }
            }

            /// <summary>
            /// Used for specifying docking position for the tabstrip.
            /// </summary>
            public override DockStyle Dock
            {
                get
                {
                    return base.Dock;
                }
                // Fill and None throw a plain Exception. For the other values, tabs are placed on
                // the side facing the container's interior, so a Left strip shows its tabs along
                // its right edge.
                set
                {
                    if (value == DockStyle.Fill || value == DockStyle.None)
                    {
                        throw new Exception("Invalid DockStyle for AutoHideTabStrip");
                    }
                    base.Dock = value;
                    switch (Dock)
                    {
                        case DockStyle.Bottom:
                            this.TabStripElement.TabsPosition = TabPositions.Top;
                            break;
                        case DockStyle.Left:
                            this.TabStripElement.TabsPosition = TabPositions.Right;
                            break;
                        case DockStyle.Right:
                            this.TabStripElement.TabsPosition = TabPositions.Left;
                            break;
                        case DockStyle.Top:
                            this.TabStripElement.TabsPosition = TabPositions.Bottom;
                            break;
                    }
                }
            }

            /// <summary>
            /// True once the pointer has moved at least the system drag size from downPoint on
            /// either axis. Example: with a drag size of 4x4 and downPoint at 10,10, the point
            /// 13,14 moves 3 and 4 pixels, and the 4 makes it true.
            /// </summary>
            protected virtual bool IsRealDrag(int x, int y)
            {
                return System.Math.Abs(x - downPoint.X) >= SystemInformation.DragSize.Width ||
                    System.Math.Abs(y - downPoint.Y) >= SystemInformation.DragSize.Height;
            }

            private void  AutoHideTabStrip_ParentChanged(object sender, EventArgs e)
            {
                // Caches the new parent cast to AutoHideContainer. A parent of another type throws
                // InvalidCastException, and removal from a parent stores null.
                autoHideContainer = (AutoHideContainer)Parent;
            }

            public override string ThemeClassName
            {
                get
                {
                    // Until a class name is set explicitly, reports RadTabStrip's full name so
                    // these strips take RadTabStrip themes.
                    if (!this.ElementTree.IsThemeClassNameSet)
                    {
                        return typeof(RadTabStrip).FullName;
                    }

                    return base.ThemeClassName;
                }
                set
                {
                    base.ThemeClassName = value;
                }
            }
        }

        /// <summary>
        /// The event delegate for the <see cref="AutoHideContainer.StateChanged">StateChanged</see> event.
        /// </summary>
        /// <param name="sender">[in] The object the event was sent to.</param>
        /// <param name="e">[in] An object encapsulating the event-specific arguments.</param>
        internal delegate void AutoHideEventHandler(object sender, AutoHideEventArgs e);
        #endregion

        #region Fields
        /// <summary>
        /// Initial dictionary capacity, one entry per edge strip.
        /// </summary>
        private const int AUTOHIDE_STRIPS_COUNT = 4;
        private Dictionary<string, AutoHideTabStrip> tabStripHashTable;
        private AutoHideContent dockContainer;
        /// <summary>
        /// One popup shared by all strips, showing the content of a single tab at a time.
        /// </summary>
        private AutoHidePanel popup;
        /// <summary>
        /// The most recently installed mouse-move filter, or null before the first one is created.
        /// </summary>
        private AutoHideMessageFilter filter;
        private Timer hoverTimer;
        /// <summary>
        /// The tab item last clicked or activated. The hover tick makes the popup active only for
        /// this tab, and a WM_MOUSEACTIVATE outside the strips clears it.
        /// </summary>
        private TabItem activeTab;
        #endregion
    }

    /// <summary>
    /// Add, AddRange, Remove, RemoveByKey and Clear forward to the base collection only while the
    /// owner's handle does not exist. After creation these calls silently do nothing, so the
    /// children added in the constructor stay fixed.
    /// </summary>
    internal class AutoHideControlCollection : Control.ControlCollection
    {
        public AutoHideControlCollection(Control owner)
            : base( owner )
        {
        }

        public override void Clear()
        {
            if (!Owner.Created)
            {
                base.Clear();
            }
        }
        public override void Add(Control value)
        {
            if (!Owner.Created)
            {
                base.Add(value);
            }
        }
        public override void AddRange(Control[] controls)
        {
            if (!Owner.Created)
            {
                base.AddRange(controls);
            }
        }
        public override void Remove(Control value)
        {
            if (!Owner.Created)
            {
                base.Remove(value);
            }
        }
        public override void RemoveByKey(string key)
        {
            if (!Owner.Created)
            {
                base.RemoveByKey(key);
            }
        }
    }
    #endregion
}
