/*
 * Presents a LayoutList of dockable documents as a tabbed document area. It is made of a tab
 * strip, a drop-down menu that lists the visible tabs, a close button, and a content primitive
 * whose on-screen area is handed to each document's DockSite for placement. Initialize or Refresh
 * attach the presenter to a list's events, build one tab per entry and activate. From then on,
 * list changes add, insert or remove tabs, and selecting a tab makes its element the list's
 * ActiveElement and activates again. The list, manager, site, last active document and previous
 * tab are shared by most methods. SetDockManager must run before Initialize, or the manager's
 * DockingStateChanged event is never subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Drawing;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Layouts;

namespace Telerik.WinControls.Docking
{
	public class DocumentPresenterElement : RadItem, ISupportDockingInternal, ILayoutPresenter
	{
		#region Dispose

		/// <summary>
		/// Unhooks every handler this element attached: its own MouseMove, the list events, the
		/// manager event, per-item handlers and the tab strip and close button events. UnWireEvents
		/// walks the tab strip and drop-down items, so it runs before the tab strip is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.MouseMove -= new MouseEventHandler(DocumentPresenterElement_MouseMove);
				this.DetachList();
				if (this.manager != null)
				{
					this.manager.DockingStateChanged -= new DockingChangedEventHandler(manager_DockingStateChanged);
				}
				this.UnWireEvents();
                this.tabStripElement.Items.ItemsChanged -= Items_ItemsChanged;
                this.tabStripElement.TabSelected -= TabStripElement_TabSelected;
				this.tabStripElement.TabSelecting -= new TabCancelEventHandler(tabStripElement_TabSelecting);
				this.tabStripElement.MouseUp -= new MouseEventHandler(tabStripElement_MouseUp);
				this.tabStripElement.Dispose();
                this.closeButton.Click -= closeButton_Click;
				this.closeButton.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

        #region Initialize

        /// <summary>
        /// Builds the element tree. Background fill and border span the whole element. A vertical
        /// DockPresenterLayout stacks the content primitive and a width-forcing container. That
        /// container holds the command panel with the caption row (tab strip, close button,
        /// drop-down) and a line underneath.
        /// </summary>
        protected override void CreateChildElements()
		{
            // Subscribed here and removed in Dispose; the handler turns a tab drag that leaves the
            // strip into a docking drag.
            this.MouseMove += new MouseEventHandler(DocumentPresenterElement_MouseMove);
			base.CreateChildElements();

			this.background = new FillPrimitive();
			this.background.AutoSizeMode = RadAutoSizeMode.FitToAvailableSize;
            this.background.Class = "DockPresenterElementFill";
			this.Children.Add(this.background);

			this.border = new BorderPrimitive();
			this.border.AutoSizeMode = RadAutoSizeMode.FitToAvailableSize;
            this.border.Class = "DockPresenterElementBorder";
			this.Children.Add(this.border);
			
			layoutPanel = new DockPresenterLayout();
			this.layoutPanel.AutoSizeMode = RadAutoSizeMode.FitToAvailableSize;
			this.layoutPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.layoutPanel.EqualChildrenWidth = true;
			this.Children.Add(this.layoutPanel);
						
			this.contentPrimitive = new DockContentPrimitive();
            this.contentPrimitive.ForeColor = Color.Transparent;
			this.contentPrimitive.AutoSizeMode = RadAutoSizeMode.FitToAvailableSize;
            this.contentPrimitive.BackColor = SystemColors.AppWorkspace;
			this.layoutPanel.Children.Add(this.contentPrimitive);
			
			this.commandPanel = new StripLayoutPanel();
			this.commandPanel.Orientation = Orientation.Vertical;
            this.commandPanel.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
            this.commandPanel.ForceElementsWidth = true;

            ForceSizeLayoutPanel commandPanelContainer = new ForceSizeLayoutPanel();
            commandPanelContainer.ForceChildWidthToParent = true;
            commandPanelContainer.Children.Add(this.commandPanel);
            this.layoutPanel.Children.Add(commandPanelContainer);
			
            this.actionPanel = new CaptionLayout();
            this.actionPanel.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
            this.actionPanel.Alignment = ContentAlignment.TopLeft;
            this.commandPanel.Children.Add(this.actionPanel);

			this.line = new LinePrimitive();
			this.line.Alignment = ContentAlignment.BottomLeft;
			this.line.AutoSizeMode = RadAutoSizeMode.WrapAroundChildren;
			this.line.LineWidth = 3;
			// Keeping the minimum height equal to LineWidth keeps the 3-pixel line visible
			// although it wraps no children.
			this.line.MinSize = new System.Drawing.Size(0, this.line.LineWidth);
			this.commandPanel.Children.Add(this.line);

			this.tabStripElement = new RadTabStripElement();
            this.tabStripElement.ClipDrawing = true;
			this.tabStripElement.AllowDragingInDocking = true;
			this.tabStripElement.IsUsedInDocking = true;
            this.tabStripElement.Margin = new Padding(4, 4, 4, 0);
            // Only tab headers are shown; the document itself is positioned by its DockSite inside
            // PresenterClientBounds, not by the tab strip.
            this.tabStripElement.TabContent.Visibility = ElementVisibility.Collapsed;
			this.tabStripElement.Alignment = ContentAlignment.TopLeft;
			this.tabStripElement.TabsPosition = Telerik.WinControls.UI.TabPositions.Top;
			// Any change to the tab collection rebuilds the drop-down menu in Items_ItemsChanged.
			this.tabStripElement.Items.ItemsChanged += new ItemChangedDelegate(Items_ItemsChanged);
            this.tabStripElement.TabSelected += TabStripElement_TabSelected;
			this.tabStripElement.TabSelecting += new TabCancelEventHandler(tabStripElement_TabSelecting);
			this.tabStripElement.MouseUp +=new MouseEventHandler(tabStripElement_MouseUp);
            this.tabStripElement.ItemsOffset = 3;
            this.tabStripElement.AllowDragDrop = true;
			this.tabStripElement.ShowOverFlowButton = false;
			this.actionPanel.Children.Add(this.tabStripElement);
            this.tabStripElement.AutoScroll = true;
            
            this.closeButton = new CaptionButton(CaptionButton.ButtonType.Close);
            this.closeButton.Alignment = ContentAlignment.MiddleRight;
            this.closeButton.Margin = new Padding(0, 0, 4, 0);
            this.closeButton.Class = "DockPresenterCaptionButtonClose";

            // With ClickMode.Release the Click event fires when the button is released.
            this.closeButton.ClickMode = ClickMode.Release;
            this.closeButton.Click += closeButton_Click;

            this.actionPanel.Children.Add(this.closeButton);

            this.dropDownButton = new RadDropDownButtonElement();
            this.dropDownButton.Alignment = ContentAlignment.MiddleRight;
            this.dropDownButton.Margin = new Padding(10, 0, 4, 0);
            this.dropDownButton.ImageAlignment = ContentAlignment.MiddleRight;
            this.dropDownButton.ShowArrow = true;
            this.dropDownButton.Class = "DockPresenterCaptionDropDown";
            this.dropDownButton.DisplayStyle = DisplayStyle.Image;
            this.dropDownButton.Text = "";
            this.actionPanel.Children.Add(this.dropDownButton);
		}

		/// <summary>
		/// Lets handlers of the DockingManager's DockTabChanging event veto a tab selection by
		/// copying their Cancel back into the tab strip's args. It runs only when the manager
		/// processes events. Reselecting the tab of the current ActiveElement raises nothing.
		/// </summary>
		void tabStripElement_TabSelecting(object sender, TabCancelEventArgs args)
		{
			if (this.manager == null) return;
			if (((DockingManager)manager).ProcessEvents)
			{
				DockableTab newItem = (DockableTab)args.TabItem;
				DockableTab previousItem = this.GetTabByElement(this.LayoutList.ActiveElement);
				if (newItem != previousItem)
				{
					DockTabChangingEventArgs raiseArgs = new DockTabChangingEventArgs(newItem);
					((DockingManager)manager).RaiseDockTabChanging(raiseArgs);
					args.Cancel = raiseArgs.Cancel;
				}
			}
		}
		#endregion

		#region Funcs
		/// <summary>
		/// Linear search by reference; returns -1 when the element is not one of the tab strip's
		/// items.
		/// </summary>
		int TabIndexOf(RadElement item)
		{
			for (int i = 0; i < this.tabStripElement.Items.Count; i++)
			{
				if (this.tabStripElement.Items[i] == item) return i;
			}
			return -1;
		}

		/// <summary>
		/// While the left button is held and the tab strip reports a drag in progress, leaving the
		/// strip's bounds starts an immediate docking drag of the active document. It does nothing
		/// before a list is attached.
		/// </summary>
		void DocumentPresenterElement_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.list == null) return;
			if (e.Button == MouseButtons.Left && this.tabStripElement.dragging)
			{
				Point pt = this.tabStripElement.PointFromScreen(Control.MousePosition);
				if (!this.tabStripElement.BoundingRectangle.Contains(pt))
				{
					this.InitiateDragDropOperation(this.list.ActiveElement, true);
				}
			}
		}

	    /// <summary>
	    /// The strip panel holding the caption row and the line, which Perform hides when no
	    /// document is visible.
	    /// </summary>
	    public LayoutPanel CommandPanel
	    {
	        get { return this.commandPanel; }
	    }

		/// <summary>
		/// Acts only when the click lands inside the selected tab's bounds. A right click shows a
		/// TabContext menu: a DockWindow's own DockContextMenu, or else a new menu built for the
		/// element. A middle click hides the selected document by setting its DockState to Hidden.
		/// </summary>
		void tabStripElement_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && this.tabStripElement.SelectedTab != null && this.tabStripElement.SelectedTab.Bounds.Contains(new System.Drawing.Point(e.X, e.Y)))
			{
				DockableTab selTab = this.tabStripElement.SelectedTab as DockableTab;
				if (selTab.Element is DockWindow)
				{
					((DockWindow)selTab.Element).DockContextMenu.TdiContextMenuMode = TdiContextMenuMode.TabContext;
					((DockWindow)selTab.Element).DockContextMenu.Show(Control.MousePosition);
				}
				else
				{
						DockContextMenu menu = new DockContextMenu(selTab.Element);
					menu.TdiContextMenuMode = TdiContextMenuMode.TabContext;
					menu.Show(Control.MousePosition);
				}
			}
			else if(e.Button == MouseButtons.Middle && this.tabStripElement.SelectedTab != null && this.tabStripElement.SelectedTab.Bounds.Contains(new System.Drawing.Point(e.X, e.Y)))
			{
				DockableTab selTab = this.tabStripElement.SelectedTab as DockableTab;
				if(selTab != null && selTab.Element != null)
				{
					selTab.Element.DockState = DockState.Hidden;
				}
			}

		}

        /// <summary>
        /// Closes the selected tab's document through its DockSite; nothing happens when no tab is
        /// selected or the selection is not a DockableTab with an element.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            if (this.tabStripElement.SelectedTab != null)
            {
                DockableTab selTab = this.tabStripElement.SelectedTab as DockableTab;
                if (selTab != null && selTab.Element != null)
                {
                    ((DockSite)selTab.Element.DockingSite).CloseDocument(selTab.Element);
                }
            }
        }

		/// <summary>
		/// Rebuilds the drop-down menu from scratch: one menu item per visible tab, with the tab's
		/// text and the tab itself in Tag. Handlers are removed before the rebuild and added after
		/// it, so each tab and menu item ends up with exactly one handler. For example, three tabs
		/// with the middle one collapsed give two menu items.
		/// </summary>
		void Items_ItemsChanged(RadItemCollection changed, RadItem tartet, ItemsChangeOperation operation)
		{
			this.UnWireEvents();

			this.dropDownButton.Items.Clear();
			for (int i = 0; i < this.tabStripElement.Items.Count; i++)
			{
				// Collapsed tabs belong to documents that are not shown, so they get no menu
				// entry.
				if (!(((TabItem)this.tabStripElement.Items[i]).Visibility == ElementVisibility.Visible))
				{
					continue;
				}
				RadMenuItem item = new RadMenuItem();
				// The defaults include the text "Document", which the next line overwrites with
				// the tab's text.
				this.SetMenuItemProperties(item);
				item.Text = ((TabItem)this.tabStripElement.Items[i]).Text;
				item.Tag = this.tabStripElement.Items[i];
				this.dropDownButton.Items.Add(item);
			}

			this.WireEvents();
		}

		/// <summary>
		/// Removing a delegate that was never added is a no-op in .NET, so this may run over items
		/// that were not wired yet.
		/// </summary>
		private void UnWireEvents()
		{
			for (int i = 0; i < this.dropDownButton.Items.Count; i++)
			{
				this.dropDownButton.Items[i].Click -= new EventHandler(item_Click);
			}

			for (int i = 0; i < this.tabStripElement.Items.Count; i++)
			{
				this.tabStripElement.Items[i].TextChanged -= new EventHandler(DocumentPresenterElement_TextChanged);
			}
		}

		/// <summary>
		/// Pairs with UnWireEvents; menu item clicks select tabs, and tab text changes are mirrored
		/// into the menu.
		/// </summary>
		private void WireEvents()
		{
			for (int i = 0; i < this.dropDownButton.Items.Count; i++)
			{
				this.dropDownButton.Items[i].Click += new EventHandler(item_Click);
			}

			for (int i = 0; i < this.tabStripElement.Items.Count; i++)
			{
				this.tabStripElement.Items[i].TextChanged += new EventHandler(DocumentPresenterElement_TextChanged);
			}
		}

		/// <summary>
		/// Finds the menu item whose Tag is the renamed tab and copies the new text, stopping at
		/// the first match.
		/// </summary>
		void DocumentPresenterElement_TextChanged(object sender, EventArgs e)
		{
			TabItem item = sender as TabItem;
			for (int i = 0; i < this.dropDownButton.Items.Count; i++)
			{
				if (this.dropDownButton.Items[i].Tag == item)
				{
					this.dropDownButton.Items[i].Text = item.Text;
					break;
				}
			}

		}

		/// <summary>
		/// The menu item's Tag holds its tab, so choosing an entry selects that tab and brings it
		/// to the front if it lies past the strip's edge.
		/// </summary>
		void item_Click(object sender, EventArgs e)
		{
			this.Rearrange((RadItem)((RadMenuItem)sender).Tag);
		}

		/// <summary>
		/// Resets the menu item to plain defaults before its text and tag are filled in.
		/// </summary>
		private void SetMenuItemProperties(RadMenuItem radMenuItem)
		{
            radMenuItem.AccessibleDescription = "";
            radMenuItem.AccessibleName = "";
            radMenuItem.AccessibleRole = System.Windows.Forms.AccessibleRole.Default;
            radMenuItem.Class = "RadMenuItem";
            radMenuItem.MenuElement = null;
            radMenuItem.Owner = null;
            radMenuItem.Text = "Document";
            radMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            radMenuItem.ToolTipText = null;
		}

		/// <summary>
		/// Starts an immediate drag of the active document when the left button is held and the
		/// pointer is outside the sending tab strip's bounds.
		/// </summary>
		void tabStripElement_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Point pt = (sender as RadTabStripElement).PointFromScreen(Control.MousePosition);
				if (!(sender as RadTabStripElement).BoundingRectangle.Contains(pt))
				{
					this.InitiateDragDropOperation(this.list.ActiveElement, true);
				}
			}

		}

		/// <summary>
		/// Activates the presenter; a single left press starts a non-immediate drag of the whole
		/// list, while a double click (Clicks of 2 or more) starts none.
		/// </summary>
		void captionElement_MouseDown(object sender, MouseEventArgs e)
		{
			Activate();
			if (e.Button == MouseButtons.Left)
			{
				if (e.Clicks < 2)
					InitiateDragDropOperation(this.list, false);
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// EnsureChildElements makes sure CreateChildElements has run, so the field is populated
		/// even before the element is laid out.
		/// </summary>
		[Browsable(false)]
		public RadTabStripElement TabStripElement
		{
			get 
			{
				EnsureChildElements();
				return this.tabStripElement; 
			}
		}
		
		[Browsable(false)]
		internal DockContentPrimitive ContentPrimitive
		{
			get 
			{
				EnsureChildElements();
				return this.contentPrimitive; 
			}
		}

		/// <summary>
		/// Setting true always shows the strip. Setting false collapses it only with fewer than two
		/// tabs, so with three tabs the strip stays visible. The active document is then laid out
		/// again, since the content area may have changed size.
		/// </summary>
		[DefaultValue(true)]
		public bool TabStripVisible
		{
			get { return this.TabStripElement.Visibility == ElementVisibility.Visible; }
			set
			{
				if (value)
				{
					this.TabStripElement.Visibility = ElementVisibility.Visible;
				}
				else if (this.tabStripElement.Items.Count < 2)
				{
					this.TabStripElement.Visibility = ElementVisibility.Collapsed;
				}

				if (this.list != null && this.list.ActiveElement != null)
				{
					this.InitializePresenter(this.list.ActiveElement);
				}
			}
		}
		#endregion

		#region IPaneLayout Members

		/// <summary>
		/// Mirrors the list's Visible property onto this element and, when hosted, onto the hosting
		/// control.
		/// </summary>
		void list_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Visible")
			{
				if (list.Visible)
				{
					this.Visibility = ElementVisibility.Visible;
				}
				else
				{
					this.Visibility = ElementVisibility.Collapsed;
				}
                if (this.ElementTree.Control != null)
                {
                    this.ElementTree.Control.Visible = list.Visible;
                }
			}
		}

		/// <summary>
		/// Translates list changes into tab changes. Add and Remove carry the dockable in
		/// Context[0]. Insert carries the index in Context[0] and the dockable in Context[1].
		/// RemoveAt carries the index in Context[0]. Add and Insert skip dockables that already
		/// have a tab, AddRange changes no tabs, and Clear detaches the presenter entirely.
		/// </summary>
		void list_LayoutListChanged(object sender, LayoutListEventArgs e)
		{
			switch (e.LayoutListChangeType)
			{
				case LayoutListChangeType.Add:
					if (!this.ContainsTab(e.Context[0] as IDockable))
					{
						IDockable element = e.Context[0] as IDockable;
						this.TabStripElement.Items.Add(new DockableTab(element, element.Text, true));
					}
					break;
				case LayoutListChangeType.AddRange:
					break;
				case LayoutListChangeType.Insert:
					if (!this.ContainsTab(e.Context[1] as IDockable))
					{
						IDockable element = e.Context[1] as IDockable;
						this.TabStripElement.Items.Insert((int)e.Context[0], new DockableTab(element, element.Text, true));
					}
					break;
				case LayoutListChangeType.Remove:
					if (this.ContainsTab(e.Context[0] as IDockable))
					{
						this.TabStripElement.Items.Remove(this.GetTabByElement(e.Context[0] as IDockable));
					}
					break;
				case LayoutListChangeType.RemoveAt:
					this.TabStripElement.Items.RemoveAt((int)e.Context[0]);
					break;
				case LayoutListChangeType.ActiveElement:
					Activate();
					break;
				case LayoutListChangeType.Clear:
					this.Clear();
					break;
			}
		}

		/// <summary>
		/// Keeps the tab selection in step with the list's new ActiveElement.
		/// </summary>
		void list_ActiveElementChanged(object sender, LayoutListEventArgs e)
		{
			IDockable element = e.Context[0] as IDockable;
			SetSelectedTab(element);

		}


		/// <summary>
		/// Finds the element's tab and, if it is not already selected, lets Rearrange select it.
		/// Rearrange also moves the tab to the front when it sits past the edge; when Rearrange
		/// returns false, SelectedTab is set directly. Nothing happens when the element has no tab.
		/// </summary>
		internal void SetSelectedTab(IDockable element)
		{
			foreach (DockableTab item in this.TabStripElement.Items)
			{
				if (item.Element == element)
				{
					if (this.TabStripElement.SelectedTab != item)
					{
						if (! this.Rearrange(item))
						{
							this.TabStripElement.SelectedTab = item;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Selects the tab, then checks whether its far edge reaches the parent's edge. For
		/// horizontal tabs it compares right edges; for vertical tabs it compares Y plus
		/// FullSize.Width with the parent's bottom. With a parent Right of 400, a tab at Right 420
		/// is moved to index 0 and true is returned; a tab at Right 300 returns false.
		/// </summary>
		internal bool Rearrange(RadElement element)
		{
			this.tabStripElement.SetSelectedTab(element);
			if (this.tabStripElement.TabsPosition == TabPositions.Top || this.tabStripElement.TabsPosition == TabPositions.Bottom)
			{
				if (!(element.Bounds.Right < this.tabStripElement.Parent.Bounds.Right))
				{
					this.RearrangeItems(element as TabItem);
					return true;
				}
			}
			else
			{
				if (!(element.Bounds.Y + element.FullSize.Width < this.tabStripElement.Parent.Bounds.Bottom))
				{
					this.RearrangeItems(element as TabItem);
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Removing and re-inserting at index 0 raises ItemsChanged twice, so the drop-down menu is
		/// rebuilt with the new order.
		/// </summary>
		private void RearrangeItems(TabItem itemToMove)
		{
			TabItem itemTemp = itemToMove;
			this.tabStripElement.Items.Remove(itemToMove);
			this.tabStripElement.Items.Insert(0, itemTemp);
		}


		/// <summary>
		/// Syncs each list entry with its tab. TabbedDocument and Docked entries count as visible:
		/// their tabs are shown and their DockSite places them in the content area with the show
		/// flag true. Other entries are collapsed and laid out with false. For example, three
		/// entries with one Hidden give two visible tabs, so tab dragging is allowed when
		/// proccessDrag is set.
		/// </summary>
		internal void Perform(LayoutList list, bool proccessDrag)
		{
			int visibleTabs = 0;
			for (int i = 0; i < list.Count; i++)
			{
				DockableTab tab = this.GetTabByElement(list[i]);

				if (!(list[i].DockState == DockState.TabbedDocument || list[i].DockState == DockState.Docked))
				{
					if (tab != null)
					{
						tab.Visibility = ElementVisibility.Collapsed;
					}

					((DockSite)list[i].DockingSite).SetExplicitLayout(list[i], this.PresenterClientBounds, false);
					continue;
				}
				else
				{
					visibleTabs++;
					if (tab != null)
					{
						tab.Visibility = ElementVisibility.Visible;
					}

					((DockSite)list[i].DockingSite).SetExplicitLayout(list[i], this.PresenterClientBounds, true);
					continue;
				}
			}
			if (proccessDrag)
			{
				this.tabStripElement.AllowDragingInDocking = visibleTabs > 1;
			}
			
			// With nothing visible the list loses its ActiveElement and the caption row is hidden.
			if (visibleTabs == 0)
			{
				this.list.ActiveElement = null;
                this.commandPanel.Visibility = ElementVisibility.Hidden;
			}
			else
			{
                this.commandPanel.Visibility = ElementVisibility.Visible;
			}

            // Button visibility follows the DockingManager's TDI settings; with any other manager
            // type the buttons keep their current visibility.
            DockingManager dockingManager = this.manager as DockingManager;
            if (dockingManager != null)
            {
                this.closeButton.Visibility = dockingManager.TdiCloseButtonVisible ? ElementVisibility.Visible : ElementVisibility.Collapsed;
                this.dropDownButton.Visibility = dockingManager.TdiActiveMenuVisible ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            }

			// Runs after visibility is updated, so a last active document that is now hidden gets
			// replaced by a visible one.
			EnsureActive();

			// The host control's tooltip is set only when the active DockWindow has tooltip text;
			// otherwise whatever tooltip it had remains.
			if (list.ActiveElement is DockWindow && !string.IsNullOrEmpty(((DockWindow)list.ActiveElement).ToolTipText))
			{
                ((DockingManager)list.ActiveElement.DockManager).ToolTip.SetToolTip(this.ElementTree.Control, ((DockWindow)list.ActiveElement).ToolTipText);
			}
		}

		/// <summary>
		/// If the last activated document is now Hidden, selects the tab of the first
		/// TabbedDocument entry in list order via Rearrange. Docked entries are not considered, and
		/// nothing changes when no entry qualifies.
		/// </summary>
		void EnsureActive()
		{
			if (this.active != null && this.active.DockState == DockState.Hidden)
			{
				int i = 0;
				while (i < this.LayoutList.Count && this.LayoutList[i].DockState != DockState.TabbedDocument) i++;
				if (i < this.LayoutList.Count)
				{
					DockableTab tab = this.GetTabByElement(this.LayoutList[i]);
					if (tab != null) this.Rearrange(tab);
				}
					
			}
		}

		internal bool ContainsTab(IDockable element)
		{
			if (this.GetTabByElement(element) != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Compares by reference. Every tab strip item is cast to DockableTab while iterating.
		/// Returns null when no tab holds the element.
		/// </summary>
		internal DockableTab GetTabByElement(IDockable element)
		{
			foreach (DockableTab item in this.TabStripElement.Items)
			{
				if (item.Element == element)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Switches to the given list, detaching the old one first so it stops calling in. With
		/// entries, it shows tabs whose element is Docked and collapses the rest. ActiveElement
		/// ends as the last Docked tab in strip order, or the first list entry when none is Docked.
		/// It then deactivates the site and activates itself, always returning true. Unlike
		/// Initialize it does not subscribe to the manager.
		/// </summary>
		internal bool Refresh(LayoutList list)
		{
			if (this.list != list)
			{
				this.DetachList();
				this.list = list;
				this.list.LayoutListChanged += new LayoutListEventHandler(list_LayoutListChanged);
				this.list.ActiveElementChanged += new LayoutListEventHandler(list_ActiveElementChanged);
				this.list.PropertyChanged += new PropertyChangedEventHandler(list_PropertyChanged);
			}
			if (this.list.Count > 0)
			{
				for (int i = 0; i < this.TabStripElement.Items.Count; i++)
				{
					if (!(((DockableTab)this.TabStripElement.Items[i]).Element.DockState == DockState.Docked))
					{
						this.TabStripElement.Items[i].Visibility = ElementVisibility.Collapsed;
					}
					else
					{
						this.TabStripElement.Items[i].Visibility = ElementVisibility.Visible;
						this.list.ActiveElement = ((DockableTab)this.TabStripElement.Items[i]).Element;
					}
						
				}
				// Clearing the selection first makes SetSelectedTab treat the target tab as
				// unselected, so it always goes through Rearrange.
				this.tabStripElement.SelectedTab = null;
				if (this.list.ActiveElement != null)
				{
					SetSelectedTab(this.list.ActiveElement);
				}
				else
				{
					this.list.ActiveElement = list[0];
					SetSelectedTab(this.list[0]);
				}
					
			}
			if (this.site != null) ((DockSite)this.site).Deactivate(null, true);
			this.Activate();
			return true;
		}

		/// <summary>
		/// Appends one tab per list entry in list order, then selects the active entry or, failing
		/// that, the first. Returns false when there is no list or it is empty.
		/// </summary>
		public bool InitializeTabs()
		{
			if (this.list != null && this.list.Count > 0)
			{
				foreach (IDockable item in this.list)
				{
					this.TabStripElement.Items.Add(new DockableTab(item, item.Text, true));
				}

				this.tabStripElement.SelectedTab = null;

				if (this.list.ActiveElement != null)
				{
					SetSelectedTab(this.list.ActiveElement);
				}
				else
				{
					SetSelectedTab(this.list[0]);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Refreshes the active element's tab text; false when there is no list, no active element
		/// or no text change.
		/// </summary>
		internal bool InitializeTab()
		{
			if (this.list != null && this.list.ActiveElement != null)
			{
				return this.InitializeTab(this.list.ActiveElement);
			}
			return false;
		}

		/// <summary>
		/// Copies the dockable's Text onto its tab; returns true only when the text actually
		/// differed.
		/// </summary>
		internal bool InitializeTab(IDockable dockable)
		{
			DockableTab tab = this.GetTabByElement(dockable);
			if (tab != null && tab.Text != dockable.Text)
			{
				tab.Text = dockable.Text;
				return true;
			}
			return false;
		}

		internal void InitializeListActiveElement(IDockable dockable)
		{
			if (this.list != null)
			{
				this.list.ActiveElement = dockable;
			}
		}

		/// <summary>
		/// Places a single dockable into the content area in its shown state through its DockSite.
		/// </summary>
		internal void InitializeActiveElement(IDockable dockable)
		{
			if (dockable != null && dockable.DockingSite != null)
			{
				((DockSite)dockable.DockingSite).SetExplicitLayout(dockable, this.PresenterClientBounds, true);
			}
		}
		/// <summary>
		/// Asks the dockable's DockSite to lay out the whole LayoutList within the content area;
		/// skipped when the dockable is itself a DockSite being disposed.
		/// </summary>
		internal void InitializePresenter(IDockable dockable)
		{
			if (dockable != null && dockable.DockingSite != null)
			{
				Control ctrl = dockable as DockSite;
				if (ctrl != null && (ctrl.IsDisposed || ctrl.Disposing))
				{
					return;
				}
				((DockSite)dockable.DockingSite).SetExplicitLayout(this.LayoutList, this.PresenterClientBounds);
			}
		}

		/// <summary>
		/// Starts a drag only at runtime, with a manager that allows dragging, a docking site set,
		/// and a dockable implementing IDraggable. It uses the current screen mouse position. Tab
		/// drags pass immediateDrag true; caption presses pass false.
		/// </summary>
		internal void InitiateDragDropOperation(IDockable dockable, bool immediateDrag)
		{
			if (!this.DesignMode && this.manager != null)
			{
				if (this.manager.AllowDrag && this.site != null && dockable is IDraggable)
				{
					((DragManager)this.manager.DragManager).BeginDrag(Control.MousePosition, dockable as IDraggable, immediateDrag);
				}
			}
		}

		/// <summary>
		/// Sends Deactivated to the previously selected tab's element and remembers the new tab. It
		/// raises DockTabChanged, makes the new element the list's ActiveElement, then activates.
		/// The previous tab is assumed to be a DockableTab.
		/// </summary>
		private void TabStripElement_TabSelected(object sender, TabEventArgs args)
		{
			if(this.previousTab != null)
			{
				IDockable elem = ((DockableTab)this.previousTab).Element;
				this.RaiseDeactivated(elem, new EventArgs());
			}

            this.previousTab = args.TabItem;
			
			DockableTab tab = (DockableTab)args.TabItem;
			
            if (this.manager != null)
			{
				((DockingManager)this.manager).RaiseDockTabChanged(new DockTabChangedEventArgs(tab));
			}

			IDockable dockable = tab.Element;
			this.InitializeListActiveElement(dockable);
			this.Activate();
		}

		#endregion

		#region ILayoutPresenter Members

		/// <summary>
		/// Must be called before Initialize for DockingStateChanged to be subscribed there.
		/// </summary>
		public void SetDockManager(IDockManager manager)
		{
			this.manager = manager;
		}

		public void SetDockingSite(IDockingSite site)
		{
			this.site = site;
		}

		/// <summary>
		/// The setter only stores the list; unlike Initialize it neither attaches events nor builds
		/// tabs.
		/// </summary>
		public LayoutList LayoutList
		{
			get { return this.list; }
			set
			{
				this.list = value;
			}
		}

		/// <summary>
		/// The parent of the hosting control, or null while the element is not hosted.
		/// </summary>
		public object LayoutPresenterSite
		{
			get 
			{
				if (this.ElementTree.Control != null)
				{
					return this.ElementTree.Control.Parent;
				}
				return null;
			}
		}

		/// <summary>Unhooks the list's events, so the list no longer calls into this presenter.</summary>
		private void DetachList()
		{
			if (this.list != null)
			{
				this.list.LayoutListChanged -= new LayoutListEventHandler(list_LayoutListChanged);
				this.list.ActiveElementChanged -= new LayoutListEventHandler(list_ActiveElementChanged);
				this.list.PropertyChanged -= new PropertyChangedEventHandler(list_PropertyChanged);
			}
		}

		/// <summary>
		/// Detaches from the list and the manager, removes all tabs and forgets the list; a later
		/// Initialize attaches again. Always returns true.
		/// </summary>
		public bool Clear()
		{
			this.DetachList();

			if (this.manager != null)
			{
				this.manager.DockingStateChanged -= new DockingChangedEventHandler(manager_DockingStateChanged);
			}
			this.TabStripElement.Items.Clear();

			this.TabStripElement.SelectedTab = null;

			this.list = null;
			return true;
		}

		/// <summary>
		/// Maps the content primitive's rectangle from host-control coordinates to screen
		/// coordinates and then into the parent's client area, where DockSite places documents. For
		/// example, content at (4,30) in a borderless control located at (10,20) yields (14,50).
		/// Empty when there is no host, no parent, or the parent is being disposed.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Rectangle PresenterClientBounds
		{
			get
			{
				EnsureChildElements();
				System.Drawing.Rectangle screenRectNew = new System.Drawing.Rectangle(this.ContentPrimitive.LocationToControl(), this.ContentPrimitive.Size);
                if (this.ElementTree.Control != null && this.ElementTree.Control.Parent != null &&
                    !this.ElementTree.Control.Parent.IsDisposed && !this.ElementTree.Control.Parent.Disposing)
                {
                    System.Drawing.Rectangle screenRect = this.ElementTree.Control.RectangleToScreen(screenRectNew);
                    return this.ElementTree.Control.Parent.RectangleToClient(screenRect);
                }

                return System.Drawing.Rectangle.Empty;
			}
		}

		/// <summary>
		/// The same content rectangle, left in the hosting control's coordinates.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Rectangle PresenterClientRectangle
		{
			get
			{
				EnsureChildElements();
				return new System.Drawing.Rectangle(this.ContentPrimitive.LocationToControl(), this.ContentPrimitive.Size); 
			}
		}

		public bool IsActive
		{
			get { return this.isActive; }
		}

		/// <summary>
		/// With entries, it picks the ActiveElement or else the first entry, syncs its tab text,
		/// lays out the list and raises Activated. If that entry is a Control being disposed, it
		/// returns early and isActive is left unchanged. With no list or an empty one, only
		/// isActive is set.
		/// </summary>
		public void Activate()
		{
			if (this.list != null && this.list.Count > 0)
			{
				IDockable firstObject = this.list.Count > 0 ? this.list[0] : null;
				IDockable activeObject = this.list.ActiveElement != null ? this.list.ActiveElement : firstObject;
				this.InitializeTab(activeObject);
				Control ctrl = activeObject as Control; 
				if (ctrl != null && (ctrl.IsDisposed || ctrl.Disposing))
				{
					return;
				}
				this.InitializePresenter(activeObject);
				this.RaiseActivated(activeObject, new EventArgs());
			}
			isActive = true;
		}

		/// <summary>
		/// Runs only while active. It raises Deactivated for the active or first entry; a null
		/// target forwards nothing, since null is not an ISupportDockingInternal.
		/// </summary>
		public void Deactivate()
		{
			if(this.IsActive)
			{
				IDockable firstObject = this.list != null && this.list.Count > 0 ? this.list[0] : null;
				IDockable activeObject = this.list != null && this.list.ActiveElement != null ? this.list.ActiveElement : firstObject;
				this.RaiseDeactivated(activeObject, new EventArgs());
				isActive = false;
			}
		}

		/// <summary>
		/// Stores the list without attaching events, building tabs or activating.
		/// </summary>
		internal void AutoHideInitialize(LayoutList list)
		{
			this.list = list;	
		}

		/// <summary>
		/// Returns false for the list already held. Otherwise it detaches the old list, attaches
		/// the new one, subscribes to the manager, builds tabs, deactivates the site and activates.
		/// A null list attaches no events and builds no tabs.
		/// </summary>
		public bool Initialize(LayoutList list)
		{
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
				this.list.PropertyChanged += new PropertyChangedEventHandler(list_PropertyChanged);
			}

			if (this.manager != null)
			{
				this.manager.DockingStateChanged += new DockingChangedEventHandler(manager_DockingStateChanged);
			}

			this.InitializeTabs();

			if (this.site != null) ((DockSite)this.site).Deactivate(null, true);
			this.Activate();

			return true;
		}

		/// <summary>
		/// Reacts only when the sender is a single IDockable in this list with a known state, not a
		/// LayoutList. Docked shows its tab and lays it out shown; any other state collapses and
		/// hides it. Unlike Perform, TabbedDocument is not treated as visible here. The drop-down
		/// is then rebuilt because tab visibility changed.
		/// </summary>
		void manager_DockingStateChanged(object sender, DockingChangedEventArgs e)
		{
			LayoutList list = sender as LayoutList;
			IDockable dockable = sender as IDockable;
			if (this.list != null && list == null && dockable != null && e.DockState != DockState.Unknown && this.list.Contains(dockable) )
			{
				DockableTab tab = this.GetTabByElement(dockable);
				if(!(e.DockState == DockState.Docked))
				{
					if (tab != null)
					{
						tab.Visibility = ElementVisibility.Collapsed;
					}
					((DockSite)dockable.DockingSite).SetExplicitLayout(dockable, this.PresenterClientBounds, false);
				}
				else
				{
					if (tab != null)
					{
						tab.Visibility = ElementVisibility.Visible;
					}

					((DockSite)dockable.DockingSite).SetExplicitLayout(dockable, this.PresenterClientBounds, true);
				}
				this.Items_ItemsChanged(null, null, ItemsChangeOperation.InsertedAt);
			}
		}

		#endregion

		#region ISupportDockingInternal members

		public void SetState(DockState state)
		{
		}

		public void SetGuid(string guid)
		{
		}

		#endregion

		#region ISupportDocking Members

		/// <summary>
		/// Last dockable passed to RaiseActivated; EnsureActive checks whether it has become
		/// Hidden.
		/// </summary>
		private IDockable active;

        /// <summary>
        /// Forwards Activated only when the sender differs from the last active document or the
        /// presenter is inactive, so repeated activation of the same document is not reported
        /// twice. The sender is recorded even when it does not implement ISupportDockingInternal.
        /// </summary>
        public void RaiseActivated(object sender, EventArgs e)
        {
            if (this.active != sender || !this.IsActive)
            {
                var supportsDocking = sender as ISupportDockingInternal;
                if (supportsDocking != null)
                {
                    supportsDocking.RaiseActivated(supportsDocking, e);
                }

                active = sender as IDockable;
            }
        }

        /// <summary>
        /// Forwards Deactivated unconditionally to senders implementing ISupportDockingInternal.
        /// </summary>
        public void RaiseDeactivated(object sender, EventArgs e)
        {
            var supportsDocking = sender as ISupportDockingInternal;
            if (supportsDocking != null)
            {
                supportsDocking.RaiseDeactivated(supportsDocking, e);
            }
        }

	    /// <summary>
	    /// Returns false and leaves the cancel arguments untouched.
	    /// </summary>
	    public bool RaiseClosing(object sender, CancelEventArgs e)
		{
			return false;
		}

		public void RaiseClosed(object sender, EventArgs e)
		{
		}


		#endregion 
		
		#region Variables
        private RadTabStripElement tabStripElement;
		private FillPrimitive background;
		private BorderPrimitive border;
		private DockContentPrimitive contentPrimitive;
		private DockPresenterLayout layoutPanel;
		private CaptionLayout actionPanel;
        private CaptionButton closeButton;
        private RadDropDownButtonElement dropDownButton;
		private LinePrimitive line;
        private StripLayoutPanel commandPanel;
        /// <summary>
        /// Typed as IDockManager, but several paths cast it to DockingManager.
        /// </summary>
        private IDockManager manager;
		private IDockingSite site;
		#endregion

		#region Constructors
		/// <summary>
		/// Leaves the list null; Initialize or Refresh attaches one later.
		/// </summary>
		public DocumentPresenterElement()
		{
		}

		/// <summary>
		/// Attaches to the list right away; no manager is set yet, so DockingStateChanged is not
		/// subscribed by this call.
		/// </summary>
		public DocumentPresenterElement(LayoutList list)
		{
			this.Initialize(list);
		}

        private LayoutList list = null;
		#endregion
		/// <summary>
		/// Set by Activate and cleared by Deactivate; RaiseActivated consults it.
		/// </summary>
		private bool isActive = false;
        /// <summary>
        /// Tab selected last; it receives Deactivated when another tab is selected.
        /// </summary>
        private RadElement previousTab;
		
	}
}
