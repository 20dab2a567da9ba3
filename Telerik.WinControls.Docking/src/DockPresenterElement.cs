/*
 * Presents one LayoutList of dockables as a vertical stack: a caption on top, a content area in
 * the middle, and a tab strip with one tab per dockable at the bottom. Initialize or Refresh
 * attach the presenter to a list's change, active-element and property events, build or refresh
 * tabs and caption, and then call Activate. Activate pushes the active dockable's text into the
 * caption and its tab and asks the dockable's DockSite to lay the whole list out over the content
 * area's bounds. Selecting a tab sets the list's ActiveElement; the list's ActiveElementChanged
 * event then updates the caption and the selected tab. Drags start from a caption mouse-down or
 * from a tab drag that leaves the strip, and they only run once SetDockManager and SetDockingSite
 * have supplied a manager and a site.
 */
namespace Telerik.WinControls.Docking
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Telerik.WinControls;
    using Telerik.WinControls.Primitives;
    using Telerik.WinControls.UI;
    using System.Windows.Forms;
    using Telerik.WinControls.Layouts;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using Telerik.WinControls.Docking.Design;

    /// <summary>
    /// Most members read the list field, which stays null until Initialize, Refresh,
    /// AutoHideInitialize or the LayoutList setter assigns it; members that need it check for null
    /// or require it to be set.
    /// </summary>
    public class DockPresenterElement : RadItem, ISupportDockingInternal, ILayoutPresenter
    {
        /// <summary>
        /// Created in CreateChildElements; the public and internal accessors call
        /// EnsureChildElements first, while Dispose, AutoHideInitialize, the mouse handler and
        /// Perform read these fields directly and so need the children to exist already.
        /// </summary>
        private DockPresenterCaptionElement captionElement;
        private RadTabStripElement tabStripElement;
        private FillPrimitive background;
        private BorderPrimitive border;
        private DockContentPrimitive contentPrimitive;
        private DockPresenterLayout layoutPanel;

        /// <summary>
        /// Set only through SetDockManager and SetDockingSite. While either is null no drag is
        /// started, and Initialize and Refresh skip deactivating the site; where used, site is cast
        /// to DockSite and manager to DockingManager.
        /// </summary>
        private IDockManager manager;
        private IDockingSite site;
        /// <summary>
        /// Event handlers are attached only by Initialize and Refresh and removed only by
        /// DetachList; the LayoutList setter and AutoHideInitialize assign this field without
        /// touching events.
        /// </summary>
        private LayoutList list = null;

        /// <summary>
        /// Set by every Activate call and cleared by Deactivate; RaiseActivated reads it before
        /// Activate sets it, so it still holds the state from before the current activation.
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// The tab passed to the last TabSelected; its dockable receives Deactivated when another
        /// tab is selected.
        /// </summary>
        private RadElement previousTab;
        /// <summary>
        /// The last sender RaiseActivated forwarded; a repeat for the same dockable is suppressed
        /// while the presenter stays active.
        /// </summary>
        private IDockable active;

        /// <summary>
        /// Instantiates the DockPresenterElement class.
        /// </summary>
        public DockPresenterElement()
        {
        }

        /// <summary>
        /// Instantiates the DockPresenterElement class.
        /// </summary>
        /// <param name="list">An instance of type LayoutList which dockables will be added in the provided presenter object.</param>
        public DockPresenterElement(LayoutList list)
            :
            this()
        {
            // Runs the full attach sequence right away; the TabStripElement and CaptionElement
            // accessors it reaches create the child elements on demand.
            this.Initialize(list);
        }

        /// <summary>
        /// Releases the used resources.
        /// </summary>
        /// <param name="disposing">A value indicating whether the managed object should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before the children are disposed; removing with a new delegate
            // instance works because delegates compare equal by target and method.
            if (disposing)
            {
                this.MouseMove -= new MouseEventHandler(DockPresenterElement_MouseMove);
                this.captionElement.MouseDown -= new MouseEventHandler(captionElement_MouseDown);
                this.captionElement.MouseUp -= new MouseEventHandler(captionElement_MouseUp);
                this.captionElement.Dispose();

                this.tabStripElement.TabClicked -= new TabEventHandler(TabStripElement_TabClicked);
                this.tabStripElement.TabSelected -= new TabEventHandler(TabStripElement_TabSelected);
                this.tabStripElement.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child elements.
        /// </summary>
        protected override void CreateChildElements()
        {
            // Hooked on the presenter itself, so tab drags that leave the strip are still seen
            // while the pointer is over other parts of the presenter.
            this.MouseMove += new MouseEventHandler(DockPresenterElement_MouseMove);
            base.CreateChildElements();

            // Fill, border and layout panel are added as direct children in that order; caption,
            // content and tab strip go into the layout panel instead.
            this.background = new FillPrimitive();
            this.background.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
            this.background.Class = "DockPresenterElementFill";
            this.Children.Add(this.background);

            this.border = new BorderPrimitive();
            this.background.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
            this.border.Class = "DockPresenterElementBorder";
            this.Children.Add(this.border);

            // Vertical orientation stacks caption, content and tab strip top to bottom in the
            // order they are added below, with EqualChildrenWidth giving them one common width.
            this.layoutPanel = new DockPresenterLayout();
            this.layoutPanel.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
            this.layoutPanel.Orientation = Orientation.Vertical;
            this.layoutPanel.EqualChildrenWidth = true;
            this.Children.Add(layoutPanel);

            // ClickMode.Press makes the caption react on press; its MouseDown drives activation
            // and whole-list dragging.
            this.captionElement = new DockPresenterCaptionElement(this);
            this.captionElement.AutoSizeMode = RadAutoSizeMode.Auto;
            this.captionElement.MouseDown += new MouseEventHandler(captionElement_MouseDown);
            this.captionElement.MouseUp += new MouseEventHandler(captionElement_MouseUp);
            this.layoutPanel.Children.Add(this.captionElement);
            this.captionElement.ClickMode = ClickMode.Press;

            // Only a placeholder: its location and size define PresenterClientBounds, and the
            // DockSite places the active dockable's content over that rectangle.
            this.contentPrimitive = new DockContentPrimitive();
            this.contentPrimitive.ForeColor = Color.Transparent;
            this.contentPrimitive.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
            this.layoutPanel.Children.Add(this.contentPrimitive);

            this.tabStripElement = new RadTabStripElement();
            this.tabStripElement.AllowDragingInDocking = true;
            this.tabStripElement.IsUsedInDocking = true;
            // The strip's own content area is collapsed so only the tab headers show, because
            // dockable content is laid out by the DockSite over the content primitive.
            this.tabStripElement.TabContent.Visibility = ElementVisibility.Collapsed;
            this.tabStripElement.Alignment = ContentAlignment.BottomCenter;
            this.tabStripElement.TabsPosition = TabPositions.Bottom;
            this.tabStripElement.TabClicked += new TabEventHandler(TabStripElement_TabClicked);
            this.tabStripElement.TabSelected += new TabEventHandler(TabStripElement_TabSelected);
            this.tabStripElement.ItemsOffset = 5;
            this.tabStripElement.FitToAvailableWidth = true;
            this.tabStripElement.AllowDragDrop = true;
            this.tabStripElement.ShowOverFlowButton = false;
            this.layoutPanel.Children.Add(this.tabStripElement);

            this.tabStripElement.ShrinkMode = true;
        }

        /// <summary>
        /// Handles the <see cref="Control.MouseMove">MouseMove</see> event.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">An MouseEventArgs instance which contains the event data.</param>
        private void DockPresenterElement_MouseMove(object sender, MouseEventArgs e)
        {
            // With no list attached there is no active element to drag.
            if (list == null)
                return;

            // A drag leaves the tab strip when the left button is held, the strip reports it is
            // dragging, and the current pointer position, converted into the strip's coordinates,
            // falls outside the strip's bounding rectangle.
            if (e.Button == MouseButtons.Left && this.tabStripElement.dragging)
            {
                Point pt = this.tabStripElement.PointFromScreen(Control.MousePosition);
                if (!this.tabStripElement.BoundingRectangle.Contains(pt))
                {
                    // immediateDrag is true here because the pointer has already moved out of the
                    // strip.
                    this.InitiateDragDropOperation(this.list.ActiveElement, true);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="Control.MouseUp">MouseUp</see> event.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">An MouseEventArgs instance which contains the event data.</param>
        private void captionElement_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Handles the <see cref="Control.MouseDown">MouseDown</see> event.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">An MouseEventArgs instance which contains the event data.</param>
        private void captionElement_MouseDown(object sender, MouseEventArgs e)
        {
            // Activation comes first so the presenter is active before any drag; a double-click
            // (Clicks of 2 or more) activates without starting a drag, and a single left press
            // drags the whole list, passed as an IDockable.
            this.Activate();
            if (e.Button == MouseButtons.Left)
            {
                if (e.Clicks < 2)
                    this.InitiateDragDropOperation(list, false);
            }
        }

        /// <summary>
        /// Reading this creates the child elements if needed, so it is never the uninitialised
        /// field.
        /// </summary>
        [Browsable(false)]
        public RadTabStripElement TabStripElement
        {
            get
            {
                this.EnsureChildElements();
                return this.tabStripElement;
            }
        }

        [Browsable(false)]
        internal DockPresenterCaptionElement CaptionElement
        {
            get
            {
                this.EnsureChildElements();
                return this.captionElement;
            }
        }

        [Browsable(false)]
        internal DockContentPrimitive ContentPrimitive
        {
            get
            {
                this.EnsureChildElements();
                return this.contentPrimitive;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the caption element is visible.
        /// </summary>
        [DefaultValue(true)]
        public bool CaptionVisible
        {
            get
            {
                // Only Visible counts as visible, so a Hidden caption reads as false here.
                return this.CaptionElement.Visibility == ElementVisibility.Visible;
            }

            set
            {
                // changed records whether the visibility really moved, so setting the current
                // value does no relayout; for example, setting false while Visible collapses the
                // caption and, when the list has an active element, re-lays the list out because
                // the content area has grown.
                bool changed = false;
                if (value && this.CaptionElement.Visibility != ElementVisibility.Visible)
                {
                    this.CaptionElement.Visibility = ElementVisibility.Visible;
                    changed = true;
                } else if (!value && this.CaptionElement.Visibility != ElementVisibility.Collapsed)
                {
                    this.CaptionElement.Visibility = ElementVisibility.Collapsed;
                    changed = true;
                }
                if (changed && this.list != null && this.list.ActiveElement != null) {
                    this.InitializePresenter(this.list.ActiveElement);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tabstrip element is visible.
        /// </summary>
        [DefaultValue(true)]
        public bool TabStripVisible
        {
            get
            {
                return this.TabStripElement.Visibility == ElementVisibility.Visible;
            }

            set
            {
                // Showing always succeeds, but hiding only takes effect while the strip holds
                // fewer than two tabs, counting collapsed tabs too; with two or more tabs a
                // request to hide leaves the strip visible.
                if (value)
                {
                    this.TabStripElement.Visibility = ElementVisibility.Visible;
                }
                else if (this.tabStripElement.Items.Count < 2)
                {
                    this.TabStripElement.Visibility = ElementVisibility.Collapsed;
                }

                // Unlike CaptionVisible, this relays the list out on every set, even when the
                // visibility did not change.
                if (this.list != null && this.list.ActiveElement != null)
                {
                    this.InitializePresenter(this.list.ActiveElement);
                }
            }
        }

        /// <summary>
        /// Handles a change of a property of the layout list.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">A PropertyChangedEventArgs instance containing informations about the event.</param>
        private void list_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the Visible property is mirrored, onto this element and onto the hosting
            // control when there is one.
            if (e.PropertyName == "Visible")
            {
                if (this.list.Visible)
                {
                    this.Visibility = ElementVisibility.Visible;
                }
                else
                {
                    this.Visibility = ElementVisibility.Collapsed;
                }

                if (this.ElementTree.Control != null)
                {
                    this.ElementTree.Control.Visible = this.list.Visible;
                }
            }
        }

        private void list_LayoutListChanged(object sender, LayoutListEventArgs e)
        {
            // Context holds the event data: Add and Remove carry the dockable at index 0, Insert
            // carries the index at 0 and the dockable at 1, and RemoveAt carries only the index.
            switch (e.LayoutListChangeType)
            {
                case LayoutListChangeType.Add:
                    // The ContainsTab guard keeps a dockable that already has a tab from getting a
                    // second one.
                    if (!this.ContainsTab(e.Context[0] as IDockable))
                    {
                        this.TabStripElement.Items.Add(new DockableTab(e.Context[0] as IDockable));
                    }
                    break;
                // AddRange leaves the tab strip unchanged.
                case LayoutListChangeType.AddRange:
                    break;
                case LayoutListChangeType.Insert:
                    if (!this.ContainsTab(e.Context[1] as IDockable))
                    {
                        this.TabStripElement.Items.Insert((int)e.Context[0], new DockableTab(e.Context[1] as IDockable));
                    }
                    break;
                case LayoutListChangeType.Remove:
                    if (this.ContainsTab(e.Context[0] as IDockable))
                    {
                        this.TabStripElement.Items.Remove(this.GetTabByElement(e.Context[0] as IDockable));
                    }
                    break;
                case LayoutListChangeType.RemoveAt:
                    // Removal by index without a lookup relies on the tab order matching the list
                    // order.
                    this.TabStripElement.Items.RemoveAt((int)e.Context[0]);
                    break;
                case LayoutListChangeType.ActiveElement:
                    this.Activate();
                    break;

                // Clear also detaches and forgets the list, so no further list events reach this
                // presenter until it is attached again.
                case LayoutListChangeType.Clear:
                    this.Clear();

                    break;
            }


        }

        private void list_ActiveElementChanged(object sender, LayoutListEventArgs e)
        {
            // Context[0] is the new active dockable; the caption and selected tab follow it, and
            // then its DockSite lays itself out.
            IDockable dockable = e.Context[0] as IDockable;

            this.InitializeCaption(dockable);
            this.SetSelectedTab(dockable);

            if (dockable.DockingSite != null)
            {
                ((DockSite)dockable.DockingSite).PerformLayout();
            }
        }

        /// <summary>
        /// Linear search by reference; the first matching tab is selected, and nothing changes when
        /// no tab matches or it is already selected.
        /// </summary>
        internal void SetSelectedTab(IDockable element)
        {
            foreach (DockableTab tab in this.TabStripElement.Items)
            {
                if (tab.Element == element)
                {
                    if (this.TabStripElement.SelectedTab != tab)
                    {
                        this.TabStripElement.SelectedTab = tab;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Reference comparison through GetTabByElement, so the answer is true only when a tab
        /// wraps this exact dockable.
        /// </summary>
        internal bool ContainsTab(IDockable element)
        {
            if (this.GetTabByElement(element) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first tab whose Element is the same instance, or null.
        /// </summary>
        internal DockableTab GetTabByElement(IDockable element)
        {
            foreach (DockableTab tab in this.TabStripElement.Items)
            {
                if (tab.Element == element)
                {
                    return tab;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike Initialize, this does not build tabs; it reattaches events when the list changed
        /// and then re-applies tab visibility and selection to the tabs that already exist.
        /// </summary>
        internal bool Refresh(LayoutList list)
        {
            if (this.list != list)
            {
                this.DetachList();
                this.list = list;
                this.list.LayoutListChanged += new LayoutListEventHandler(list_LayoutListChanged);
                this.list.ActiveElementChanged += new LayoutListEventHandler(list_ActiveElementChanged);
                // Events are hooked without a null check, so the list passed in must not be null.
                this.list.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(list_PropertyChanged);
            }

            if (this.list.Count > 0)
            {
                for (int i = 0; i < this.TabStripElement.Items.Count; i++)
                {
                    // Tabs stay visible only for Docked or Floating dockables, and each visible
                    // one is made active in turn, so the last visible tab wins. For example, with
                    // states Docked, AutoHide, Floating, tabs 0 and 2 show and tab 2's dockable
                    // becomes active; if no tab is visible, ActiveElement is left as it was.
                    if (((DockableTab)this.TabStripElement.Items[i]).Element.DockState != DockState.Docked &&
                        ((DockableTab)this.TabStripElement.Items[i]).Element.DockState != DockState.Floating)
                    {
                        this.TabStripElement.Items[i].Visibility = ElementVisibility.Collapsed;
                    }
                    else
                    {
                        this.TabStripElement.Items[i].Visibility = ElementVisibility.Visible;
                        this.list.ActiveElement = ((DockableTab)this.TabStripElement.Items[i]).Element;
                    }
                }

                // Clearing the selection first makes SetSelectedTab see a different tab and assign
                // it again, even if that tab was already selected.
                this.tabStripElement.SelectedTab = null;

                if (this.list.ActiveElement != null)
                {
                    this.SetSelectedTab(this.list.ActiveElement);
                }
                else 
                {
                    // With no active element, the first dockable in the list becomes active and
                    // selected.
                    this.list.ActiveElement = this.list[0];

                    this.SetSelectedTab(this.list[0]);
                }
            }

            this.InitializeCaption();

            // The site is told to deactivate (with null and true) before this presenter activates,
            // so Activate runs last and leaves IsActive true.
            if (this.site != null)
                ((DockSite)this.site).Deactivate(null, true);
            this.Activate();

            return true;
        }

        /// <summary>
        /// Adds one tab per dockable without checking for existing tabs; Initialize calls it right
        /// after switching to a new list. Returns false for a null or empty list.
        /// </summary>
        public bool InitializeTabs()
        {
            if (this.list != null && this.list.Count > 0)
            {
                foreach (IDockable dockable in list)
                {
                    this.TabStripElement.Items.Add(new DockableTab(dockable));
                }

                // As in Refresh, the selection is cleared so the following SetSelectedTab assigns
                // it again.
                tabStripElement.SelectedTab = null;

                if (this.list.ActiveElement != null)
                {
                    this.SetSelectedTab(this.list.ActiveElement);
                }
                else
                {
                    this.SetSelectedTab(this.list[0]);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when there is no list or no active element; otherwise the result of the
        /// overload below.
        /// </summary>
        internal bool InitializeCaption()
        {
            if (this.list != null && this.list.ActiveElement != null)
            {
                return InitializeCaption(this.list.ActiveElement);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the caption text actually changed; a null dockable or text that
        /// is already equal gives false.
        /// </summary>
        internal bool InitializeCaption(IDockable dockable)
        {
            if (dockable != null && this.CaptionElement.Text != dockable.Text)
            {
                this.CaptionElement.Text = dockable.Text;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when there is no list or no active element; otherwise the result of the
        /// overload below.
        /// </summary>
        internal bool InitializeTab()
        {
            if (this.list != null && this.list.ActiveElement != null)
            {
                return this.InitializeTab(this.list.ActiveElement);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when a tab exists for the dockable and its text differed; missing tabs
        /// and equal text give false.
        /// </summary>
        internal bool InitializeTab(IDockable dockable)
        {
            DockableTab tab = this.GetTabByElement(dockable);

            if (tab != null && tab.Text != dockable.Text)
            {
                tab.Text = dockable.Text;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// With no list attached, nothing happens; otherwise the list's active element is set.
        /// </summary>
        internal void InitializeListActiveElement(IDockable dockable)
        {
            if (this.list != null)
            {
                this.list.ActiveElement = dockable;
            }
        }

        /// <summary>
        /// Lays out the single dockable within the client bounds, passing true, the same flag
        /// Perform passes for Docked or Floating dockables.
        /// </summary>
        internal void InitializeActiveElement(IDockable dockable)
        {
            if (dockable != null && dockable.DockingSite != null)
            {
                ((DockSite)dockable.DockingSite).SetExplicitLayout(
                dockable, this.PresenterClientBounds, true);
            }
        }

        /// <summary>
        /// The dockable is used only to find the DockSite; the whole attached list is then laid out
        /// within the client bounds.
        /// </summary>
        internal void InitializePresenter(IDockable dockable)
        {
            if (dockable != null && dockable.DockingSite != null)
            {
                 ((DockSite)dockable.DockingSite).SetExplicitLayout(
                this.LayoutList, this.PresenterClientBounds);
            }
        }

        /// <summary>
        /// Drags begin only at run time, with a manager that allows dragging, a site, and a
        /// dockable that is IDraggable; the drag starts at the current screen pointer position with
        /// this presenter as the source.
        /// </summary>
        internal void InitiateDragDropOperation(IDockable dockable, bool immediateDrag)
        {
            if (!this.DesignMode && this.manager != null)
            {
                if (this.manager.AllowDrag && this.site != null && dockable is IDraggable)
                {
                    this.manager.DragManager.BeginDrag(Control.MousePosition, dockable as IDraggable, this, immediateDrag);
                }
            }
        }


        /// <summary>
        /// Clicking an already selected tab raises no TabSelected, so this is what still activates
        /// the presenter.
        /// </summary>
        private void TabStripElement_TabClicked(object sender, TabEventArgs args)
        {
            this.Activate();
        }

        private void TabStripElement_TabSelected(object sender, TabEventArgs args)
        {
            // The dockable of the previously selected tab gets Deactivated before the new tab
            // takes over.
            if (this.previousTab != null)
            {
                this.RaiseDeactivated(((DockableTab)this.previousTab).Element, new EventArgs());
            }
            this.previousTab = args.TabItem;

            DockableTab tab;
            tab = (DockableTab)args.TabItem;

            // The manager is notified through a cast to DockingManager, so any manager set here
            // must be that type.
            if (this.manager != null)
            {
                ((DockingManager)this.manager).RaiseDockTabChanged(new DockTabChangedEventArgs(tab));
            }
            
            IDockable dockable = tab.Element;
            // This sets the list's active element, whose change event updates the caption and
            // selection; with no list, as for tabs built without one, only Activate runs.
            this.InitializeListActiveElement(dockable);
            this.Activate();
        }

        /// <summary>
        /// Stored for drag-and-drop; null disables dragging.
        /// </summary>
        public void SetDockManager(IDockManager manager)
        {
            this.manager = manager;
        }
        /// <summary>
        /// Stored so Initialize and Refresh can deactivate the site and dragging can begin; null
        /// disables both.
        /// </summary>
        public void SetDockingSite(IDockingSite site)
        {
            this.site = site;
        }


        public LayoutList LayoutList
        {
            get
            {
                return this.list;
            }
            // Assigns directly, without detaching the old list or hooking the new one; Initialize
            // is the path that also wires events.
            set
            {
                this.list = value;
            }
        }

        public object LayoutPresenterSite
        {
            // The parent of the control hosting this element, or null when the element is not
            // hosted in a control.
            get
            {
                if (this.ElementTree.Control != null)
                {
                    return ElementTree.Control.Parent;
                }
                return null;
            }
        }

        /// <summary>Unhooks the list's events, so the list no longer calls into this presenter.</summary>
        private void DetachList()
        {
            // With no list, nothing is detached.
            if (this.list != null)
            {
                this.list.LayoutListChanged -= new LayoutListEventHandler(list_LayoutListChanged);
                this.list.ActiveElementChanged -= new LayoutListEventHandler(list_ActiveElementChanged);
                this.list.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(list_PropertyChanged);
            }
        }

        /// <summary>
        /// Detaches and forgets the list, empties the caption and all tabs, and always returns
        /// true; afterwards Activate only activates the caption because no list is attached.
        /// </summary>
        public bool Clear()
        {
            this.DetachList();

            this.CaptionElement.Text = String.Empty;

            this.TabStripElement.Items.Clear();
            this.TabStripElement.SelectedTab = null;

            this.list = null;
            return true;
        }


        [Browsable(false)]
        public Rectangle PresenterClientBounds
        {
            get
            {
                this.EnsureChildElements();

                // The content primitive's rectangle is taken in hosting-control coordinates and
                // converted through screen coordinates into the parent's client coordinates. For
                // example, content at (0,20) sized 150x250 in a control placed at (10,40) in its
                // parent gives (10,60,150,250).
                Rectangle presenterClientBounds = new Rectangle(
                    this.contentPrimitive.LocationToControl(), this.contentPrimitive.Size);

                if (ElementTree.Control != null && ElementTree.Control.Parent != null && !ElementTree.Control.Parent.IsDisposed)
                {
                    Rectangle s = ElementTree.Control.RectangleToScreen(presenterClientBounds);
                    return ElementTree.Control.Parent.RectangleToClient(s);
                }
                else
                {
                    // Empty whenever there is no hosting control, no parent, or the parent is
                    // disposed.
                    return Rectangle.Empty;
                }
            }
        }

        [Browsable(false)]
        public Rectangle PresenterClientRectangle
        {
            get
            {
                this.EnsureChildElements();
                // The same rectangle as PresenterClientBounds but left in hosting-control
                // coordinates, so it does not depend on a parent.
                return new Rectangle(this.contentPrimitive.LocationToControl(), this.contentPrimitive.Size);
            }
        }

        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
        }

        public void Activate()
        {
            // The caption is activated even when no list is attached.
            this.CaptionElement.Activate();

            if (this.list != null && this.list.Count > 0)
            {
                IDockable dockable = (this.list.Count > 0) ? this.list[0] : null;
                // The active element is used, falling back to the first dockable; its caption
                // text, tab text and layout are refreshed before Activated is raised.
                IDockable me = (this.list.ActiveElement != null) ? this.list.ActiveElement : dockable;
                this.InitializeCaption(me);
                this.InitializeTab(me);
                this.InitializePresenter(me);
                this.RaiseActivated(me, new EventArgs());
            }

            // Set after RaiseActivated, so on the first activation that method sees the presenter
            // as inactive and always forwards the event.
            this.isActive = true;
        }

        public void Deactivate()
        {
            // Runs only for an active presenter, so repeated calls raise Deactivated once.
            if (this.IsActive)
            {
                this.CaptionElement.Deactivate();
                if (this.list != null)
                {
                    // The dockable is chosen by the same rule as in Activate; the active field is
                    // not cleared, but because isActive becomes false the next Activate forwards
                    // Activated again.
                    IDockable dockable = (this.list.Count > 0) ? this.list[0] : null;
                    IDockable me = (this.list.ActiveElement != null) ? this.list.ActiveElement : dockable;
                    this.RaiseDeactivated(me, new EventArgs());
                }

                this.isActive = false;
            }
        }

        internal void AutoHideInitialize(LayoutList list)
        {
            // The list is taken as is: no events are hooked and no tabs are built, and the list
            // must not be null because its ActiveElement is read next.
            this.list = list;

            IToolWindowLayoutController tool = this.list.ActiveElement as IToolWindowLayoutController;
            if (tool != null)
            {
                // Button visibility is copied from the active element only when it is an
                // IToolWindowLayoutController; the captionElement field is read directly, so the
                // children must already exist.
                this.captionElement.DropDownButtonVisible = tool.DropDownButtonVisible;
                this.captionElement.HideButtonVisible = tool.HideButtonVisible;
                this.captionElement.CloseButtonVisible = tool.CloseButtonVisible;

                if (list.ActiveElement is DockWindow)
                {
                    // The tooltip goes on the hosting control only when the DockWindow has
                    // non-empty ToolTipText; the window's manager is cast to DockingManager.
                    if (!(string.IsNullOrEmpty(((DockWindow)list.ActiveElement).ToolTipText)))
                    {
                        ((DockingManager)list.ActiveElement.DockManager).ToolTip.SetToolTip(this.ElementTree.Control, ((DockWindow)list.ActiveElement).ToolTipText);
                    }
                }
            }
        }

        public bool Initialize(LayoutList list)
        {
            // Re-initialising with the list already attached does nothing and returns false;
            // passing null detaches the current list.
            if (this.list == list)
            {
                return false;
            }

            this.DetachList();

            this.list = list;

            if (this.list != null)
            {
                this.list.LayoutListChanged += new LayoutListEventHandler(list_LayoutListChanged);
                this.list.ActiveElementChanged += new LayoutListEventHandler(list_ActiveElementChanged);
                this.list.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(list_PropertyChanged);
            }

            // A null list passes through these calls as a no-op, and the presenter is still
            // activated below.
            this.InitializeTabs();
            this.InitializeCaption();

            if (this.site != null)
                ((DockSite)this.site).Deactivate(null, true);
            this.Activate();

            return true;
        }

        private void manager_DockingStateChanged(object sender, DockingChangedEventArgs e)
        {
            // Only a dockable sender (not a LayoutList) that this list contains and whose new
            // state is not None is handled.
            LayoutList list = sender as LayoutList;
            IDockable iDockable = sender as IDockable;
            if (this.list != null && list == null && iDockable != null && e.DockState != DockState.None)
            {
                if (this.list.Contains(iDockable))
                {
                    DockableTab tab = this.GetTabByElement(iDockable);
                    // The same rule as Perform for one dockable: non-Docked, non-Floating
                    // dockables get their tab collapsed and false as the layout flag; the others
                    // get a visible tab and true.
                    if (e.DockState != DockState.Docked && e.DockState != DockState.Floating)
                    {
                        if (tab != null)
                        {
                            tab.Visibility = ElementVisibility.Collapsed;                            
                        }
                        ((DockSite)iDockable.DockingSite).SetExplicitLayout(iDockable, this.PresenterClientBounds, false);
                    }
                    else
                    {
                        if (tab != null)
                        {
                            tab.Visibility = ElementVisibility.Visible;                            
                        }
                        ((DockSite)iDockable.DockingSite).SetExplicitLayout(iDockable, this.PresenterClientBounds, true);
                    }
                }
            }
        }

        internal void Perform(LayoutList list)
        {
            // Counts dockables that are Docked or Floating; more than one of them forces the tab
            // strip visible at the end.
            int visibleCount = 0;
            for (int i = 0; i < list.Count; i++)
            {
                DockableTab tab = this.GetTabByElement(list[i]);
                // Every dockable is laid out, each with its own DockingSite cast to DockSite; only
                // the flag and tab visibility depend on its state.
                if (list[i].DockState != DockState.Docked && list[i].DockState != DockState.Floating)
                {
                    if (tab != null)
                    {
                        tab.Visibility = ElementVisibility.Collapsed;
                    }
                    ((DockSite)list[i].DockingSite).SetExplicitLayout(
                        list[i], PresenterClientBounds, false);
                }
                else
                {
                    if (tab != null)
                    {
                        tab.Visibility = ElementVisibility.Visible;
                    }
                    ((DockSite)list[i].DockingSite).SetExplicitLayout(
                        list[i], PresenterClientBounds, true);
                    visibleCount++;
                }
            }

            // Caption, tab strip, button and tooltip settings are applied only when the active
            // element is an IToolWindowLayoutController.
            IToolWindowLayoutController tool = list.ActiveElement as IToolWindowLayoutController;

            if (tool != null)
            {
                bool changed = false;
                // For a floating container, the site's complexity decides the form title:
                // ComplexPlanar clears it, while Plain or ComplexMultiple show the active
                // element's text and mark the presenter's own caption and strip for hiding.
                if (list.DockingSite.DockingSiteType == DockingSiteType.FloatingContainerSite)
                {
                    // The hosting control must be set here, since FindForm is called on it without
                    // a check.
                    Form form = this.ElementTree.Control.FindForm();
                    SiteComplexity complexity = ((DockSite)list.DockingSite).GetSiteComplexity();

                    if (complexity == SiteComplexity.ComplexPlanar)
                    {
                        if (form != null)
                            form.Text = String.Empty;
                    }
                    else if (complexity == SiteComplexity.Plain ||
                        complexity == SiteComplexity.ComplexMultiple)
                    {
                        changed = true;
                        if (form != null)
                            form.Text = list.ActiveElement.Text;
                    }
                }
                if (changed)
                {
                    // The strip is set first, then the caption gets the assigned value false; each
                    // setter may relay the list out. For example, a Plain floating site with two
                    // docked windows has both set false, the strip stays shown because it holds
                    // two tabs, and then visibleCount of 2 sets it true.
                    this.CaptionVisible = this.TabStripVisible = false;
                }
                else
                {
                    // Outside that case the caption and strip follow the tool window's own
                    // settings, set only when they differ.
                    if (this.CaptionVisible != tool.CaptionVisible)
                        this.CaptionVisible  = tool.CaptionVisible;
                    if (this.TabStripVisible != tool.TabStripVisible)
                        this.TabStripVisible = tool.TabStripVisible;
                }
                if (visibleCount > 1)
                    this.TabStripVisible = true;
                this.captionElement.CloseButtonVisible = tool.CloseButtonVisible;
                this.captionElement.HideButtonVisible = tool.HideButtonVisible;
                this.captionElement.DropDownButtonVisible = tool.DropDownButtonVisible;

                if (list.ActiveElement is DockWindow)
                {
                    if (!(string.IsNullOrEmpty(((DockWindow)list.ActiveElement).ToolTipText)))
                    {                   
                        ((DockingManager)manager).ToolTip.SetToolTip(this.ElementTree.Control, ((DockWindow)list.ActiveElement).ToolTipText);
                    }
                }
                
            }
        }

        /// <summary>
        /// For a floating container, clears the title of the form hosting the list's default
        /// presenter; when the site shows exactly one presenter, the caption is collapsed and the
        /// form shows the active element's text.
        /// </summary>
        private void UpdateFloating(LayoutList list)
        {
            if (list.DockingSite.DockingSiteType == DockingSiteType.FloatingContainerSite)
            {
                Form floatingWindow = ((Control)list.DefaultPresenter).FindForm();
                if (floatingWindow != null)
                {
                    floatingWindow.Text = "";
                }
                if (((DockSite)list.DockingSite).VisiblePresentersCount == 1)
                {
                    this.captionElement.Visibility = ElementVisibility.Collapsed;
                    if (floatingWindow != null && list.ActiveElement != null)
                    {
                        floatingWindow.Text = list.ActiveElement.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Part of the presenter interface; the state is not stored here.
        /// </summary>
        public void SetState(DockState state)
        {

        }
        /// <summary>
        /// Part of the presenter interface; the identifier is not stored here.
        /// </summary>
        public void SetGuid(string guid)
        {

        }

        public void RaiseActivated(object sender, EventArgs e)
        {
            // Forwarding is skipped only for a repeat of the same sender while the presenter is
            // active. For example, activating dockable A twice while active forwards once, but
            // after Deactivate it forwards again.
            if (this.active != sender || !this.IsActive)
            {
                ISupportDockingInternal element = sender as ISupportDockingInternal;
                if (element != null)
                {
                    element.RaiseActivated(element, e);
                }
                // Records the sender even when it is not ISupportDockingInternal; a sender that is
                // not an IDockable is stored as null.
                this.active = sender as IDockable;
            }

        }
        public void RaiseDeactivated(object sender, EventArgs e)
        {
            // Forwarded on every call, with the dockable as both sender and target; the active
            // field is left unchanged.
            ISupportDockingInternal element = sender as ISupportDockingInternal;
            if (element != null)
            {
                element.RaiseDeactivated(element, e);
            }
        }
        public bool RaiseClosing(object sender, CancelEventArgs e)
        {
            // Reports false and raises no event; closing is not handled by the presenter.
            return false;
        }
        public void RaiseClosed(object sender, EventArgs e)
        {
        }
    }


    /// <summary>
    /// Adds nothing to StripLayoutPanel; CreateChildElements sets the vertical orientation and
    /// equal widths.
    /// </summary>
    internal class DockPresenterLayout : StripLayoutPanel
    {
        public DockPresenterLayout()
        {

        }
    }

    //This class is used to prevent the mousedown event since this 
    //event messes up the MouseDown event of the parent.
    internal class DockTabStripElement : RadTabStripElement
    {
        public DockTabStripElement()
        {
        }

        /// <summary>
        /// Left empty so the base tab strip's mouse-down handling does not run.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
        }
    }
}
