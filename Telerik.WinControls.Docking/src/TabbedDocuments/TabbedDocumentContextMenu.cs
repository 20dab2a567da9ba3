/*
 * Builds and shows a right-click drop-down menu for one dockable window or tabbed document, in one
 * of two modes: a drop menu for tab-group commands and a tab menu that adds close and dock-state
 * commands. The constructor asks the primary DockSite which commands are allowed, creates one item
 * per allowed command plus separators, and stores them in a dictionary keyed by item text before
 * moving them into the drop-down. Every item shares one click handler, which picks the action from
 * the clicked item's text. Each action either calls a DockSite method or sends a
 * DockingChangedEventArgs to the DockingManager. The dockable field is set only at the end of the
 * constructor, and the click handler depends on it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;

using Telerik.WinControls.UI;
using Telerik.WinControls.Docking.Enumerations;

namespace Telerik.WinControls.Docking.TabbedDocuments
{
	/// <summary>
	/// Provides the context menu for a TabbedDocument.
	/// </summary>
	internal class TabbedDocumentContextMenu
	{
		//Reference of TabbedDocumentPane
		private IDockable dockable;
		//The menu's mode
		private TabbedDocumentContextMenuMode menuMode;
		//All menuitems of this menu.
		private Dictionary<string, RadMenuItemBase> contextMenu;
		//The context menu of the dockable
		private RadDropDownMenu sysMenu = new RadDropDownMenu();
		//Determines if the context menu is visible.
		private bool visible = true;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dockable"></param>
		/// <param name="menuMode"></param>
		public TabbedDocumentContextMenu(IDockable dockable, TabbedDocumentContextMenuMode menuMode)
		{
			// With no dock manager the constructor stops here, so contextMenu and dockable stay
			// null and sysMenu has no items; Show still shows it, because visible starts true.
			if (dockable.DockManager == null) { return; }

			//Query the contextcommands defined by the customer.
			DockingManager windowDock = dockable.DockManager as DockingManager;
			if (windowDock != null)
			{
				// Tool windows always get a visible menu; other dockables follow the manager's
				// TdiContextMenuVisible switch. When DockManager is not a DockingManager, visible
				// keeps its initial true.
				visible = windowDock.TdiContextMenuVisible || dockable.DockType == DockType.ToolWindow;
			}
			// The allowed commands come from the primary site as a flag set, and each block below
			// tests one flag with (flags & X) == X.
			DockSite dockSite = dockable.DockManager.PrimarySite as DockSite;
			sysMenu.DropDownOpening += new CancelEventHandler(sysMenu_DropDownOpening);
			TabbedDocumentContextCommandTypes contextCommands = dockSite.GetTabbedDocumentContext(dockable);

			this.menuMode = menuMode;

			//Create context menu
			this.contextMenu = new Dictionary<string, RadMenuItemBase>();
			// Items are stored under their text, and the indexer replaces any item with an equal
			// key, so each separator needs its own name such as Separator1 or Separator2.
			RadMenuItemBase menuItem;

			//Drop context
			if (menuMode == TabbedDocumentContextMenuMode.DropContext)
			{
				// Drop mode order: new group items, separator, move items, separator, Cancel.
				menuItem = null;

				//NewHorizontalTabGroup
				if ((contextCommands & TabbedDocumentContextCommandTypes.NewHorizontalTabGroup) == TabbedDocumentContextCommandTypes.NewHorizontalTabGroup)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "New Horizontal Tab Group", Resource.HorizontalTabGroup);
					contextMenu[menuItem.Text] = menuItem;
				}

				//NewVerticalTabGroup
				if ((contextCommands & TabbedDocumentContextCommandTypes.NewVerticalTabGroup) == TabbedDocumentContextCommandTypes.NewVerticalTabGroup)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "New Vertical Tab Group", Resource.VerticalTabGroup);
					contextMenu[menuItem.Text] = menuItem;
				}

				//Separator (NewXXXTabGroup - MoveToXXXTabGroup)
				if (contextMenu.Count > 0 &&
				    ((contextCommands & TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) == TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup ||
				   (contextCommands & TabbedDocumentContextCommandTypes.MoveToNextTabGroup) == TabbedDocumentContextCommandTypes.MoveToNextTabGroup))
				{
					// The separator is added only when a new-group item already exists and a move
					// item will follow. For example, with only MoveToNextTabGroup allowed, Count
					// is 0 here and the menu starts with the move item.
					menuItem = new RadMenuSeparatorItem();
					this.SetMenuItemProperties(menuItem, "Separator1");
					contextMenu[menuItem.Text] = menuItem;
				}
				//MoveToPreviousTabGroup
				if ((contextCommands & TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) == TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Move to Previous Tab Group");
					contextMenu[menuItem.Text] = menuItem;
				}

				//MoveToNextTabGroup
				if ((contextCommands & TabbedDocumentContextCommandTypes.MoveToNextTabGroup) == TabbedDocumentContextCommandTypes.MoveToNextTabGroup)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Move to Next Tab Group");
					contextMenu[menuItem.Text] = menuItem;
				}
				
				//Separator (MoveToXXXTabGroup - Cancel)
				if (contextMenu.Count > 0)
				{
					// Cancel is always added below, so this separator appears whenever any command
					// item precedes it.
					menuItem = new RadMenuSeparatorItem();
					this.SetMenuItemProperties(menuItem, "Separator2");
					contextMenu[menuItem.Text] = menuItem;
				}

				//Cancel
				menuItem = new RadMenuItem();
				// Cancel has no case in item_Click; clicking it takes the default branch, so the
				// menu just closes.
				this.SetMenuItemProperties(menuItem, "Cancel");
				contextMenu[menuItem.Text] = menuItem;
			}
			//Tabs context
			else if (menuMode == TabbedDocumentContextMenuMode.TabContext)
			{
				// Tab mode order: close items, dock-state items, new group items, move items, with
				// a separator between groups that are both present.
				menuItem = null;

				//Close.
				if ((contextCommands & TabbedDocumentContextCommandTypes.Close) == TabbedDocumentContextCommandTypes.Close)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Close");
					contextMenu[menuItem.Text] = menuItem;
				}

				//Close All But This.
				if ((contextCommands & TabbedDocumentContextCommandTypes.CloseAllButThis) == TabbedDocumentContextCommandTypes.CloseAllButThis)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Close All But This");
					contextMenu[menuItem.Text] = menuItem;
				}

				//Separator.
				if (contextMenu.Count > 0 && (contextCommands & TabbedDocumentContextCommandTypes.ToolWindowCommands) == TabbedDocumentContextCommandTypes.ToolWindowCommands)
				{
					// The separator goes only between existing close items and the dock-state
					// block, so it never leads the menu.
					menuItem = new RadMenuSeparatorItem();
					this.SetMenuItemProperties(menuItem, "Separator1");
					contextMenu[menuItem.Text] = menuItem;
				}

				//Floating, Dockable, Tabbded Dcoument, Auto Hide.
				if ((contextCommands & TabbedDocumentContextCommandTypes.ToolWindowCommands) == TabbedDocumentContextCommandTypes.ToolWindowCommands)
				{
					// The mask lists the states the dockable may move to from its current state.
					// Each item is enabled when its flag is in the mask and checked when the
					// dockable's own DockState has that flag. For example, an AutoHide window gets
					// Docked|AutoHide|Hidden, so Floating and Tabbed Document are disabled and
					// Auto Hide is checked.
					DockState state = DockStateEnabled(dockable);

					// Floating.
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Floating");
					contextMenu[menuItem.Text] = menuItem;
					// The dictionary holds a reference to the same object, so setting Enabled
					// after storing the item still takes effect.
					menuItem.Enabled = (state & DockState.Floating) == DockState.Floating;
					((RadMenuItem)menuItem).IsChecked = (dockable.DockState & DockState.Floating) == DockState.Floating;

					// Dockable.
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Dockable");
					menuItem.Enabled = (state & DockState.Docked) == DockState.Docked;
					contextMenu[menuItem.Text] = menuItem;
					((RadMenuItem)menuItem).IsChecked = (dockable.DockState & DockState.Docked) == DockState.Docked;

					// Tabbded Dcoument.
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Tabbed Document");
					menuItem.Enabled = (state & DockState.TabbedDocument) == DockState.TabbedDocument;
					contextMenu[menuItem.Text] = menuItem;
					((RadMenuItem)menuItem).IsChecked = (dockable.DockState & DockState.TabbedDocument) == DockState.TabbedDocument;

					// Float.
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Auto Hide");
					menuItem.Enabled = (state & DockState.AutoHide) == DockState.AutoHide;
					contextMenu[menuItem.Text] = menuItem;
					((RadMenuItem)menuItem).IsChecked = (dockable.DockState & DockState.AutoHide) == DockState.AutoHide;

					// Hide.
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Hide");
					menuItem.Enabled = (state & DockState.Hidden) == DockState.Hidden;
					contextMenu[menuItem.Text] = menuItem;
					((RadMenuItem)menuItem).IsChecked = (dockable.DockState & DockState.Hidden) == DockState.Hidden;

				}

				//Separator.
				if (contextMenu.Count > 0 &&
					((contextCommands & TabbedDocumentContextCommandTypes.NewHorizontalTabGroup)== TabbedDocumentContextCommandTypes.NewHorizontalTabGroup ||
				   (contextCommands & TabbedDocumentContextCommandTypes.NewVerticalTabGroup)== TabbedDocumentContextCommandTypes.NewVerticalTabGroup ))
				{
					// This separator appears only if earlier items exist and at least one
					// new-group item follows.
					menuItem = new RadMenuSeparatorItem();
					this.SetMenuItemProperties(menuItem, "Separator2");
					contextMenu[menuItem.Text] = menuItem;
				}
				
				//NewHorizontalTabGroup
				if ((contextCommands & TabbedDocumentContextCommandTypes.NewHorizontalTabGroup) == TabbedDocumentContextCommandTypes.NewHorizontalTabGroup)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "New Horizontal Tab Group", Resource.HorizontalTabGroup);
					contextMenu[menuItem.Text] = menuItem;
				}

				//NewVerticalTabGroup
				if ((contextCommands & TabbedDocumentContextCommandTypes.NewVerticalTabGroup) == TabbedDocumentContextCommandTypes.NewVerticalTabGroup)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "New Vertical Tab Group", Resource.VerticalTabGroup);
					contextMenu[menuItem.Text] = menuItem;
				}

				//Separator (NewXXXTabGroup - MoveTOXXXTabGroup)
				if (contextMenu.Count > 0 &&
					((contextCommands & TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) == TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup ||
				   (contextCommands & TabbedDocumentContextCommandTypes.MoveToNextTabGroup) == TabbedDocumentContextCommandTypes.MoveToNextTabGroup))
				{
					// Separator3 divides the new-group items from the move items when both kinds
					// are present, or when earlier items exist.
					menuItem = new RadMenuSeparatorItem();
					this.SetMenuItemProperties(menuItem, "Separator3");
					contextMenu[menuItem.Text] = menuItem;
				}

				//MoveToPreviousTabGroup
				if ((contextCommands & TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) == TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Move to Previous Tab Group");
					contextMenu[menuItem.Text] = menuItem;
				}

				//MoveToNextTabGroup
				if ((contextCommands & TabbedDocumentContextCommandTypes.MoveToNextTabGroup) == TabbedDocumentContextCommandTypes.MoveToNextTabGroup)
				{
					menuItem = new RadMenuItem();
					this.SetMenuItemProperties(menuItem, "Move to Next Tab Group");
					contextMenu[menuItem.Text] = menuItem;
				}
			}


			//Add Event handle for ever menuitem.
			foreach (RadMenuItemBase item in contextMenu.Values)
			{
				// Items go into the drop-down in the order the dictionary enumerates its values.
				// Each gets the shared click handler, which then tells them apart by their Text
				// alone.
				menuItem = item;
				sysMenu.Items.Add(menuItem);
				menuItem.Click += new EventHandler(item_Click);
			}

			//Set the dockable that owns the context menu.
			this.dockable = dockable;
		}

		#region Utility operations
		/// <summary>
		/// Indicate avaiable states for a dockable
		/// </summary>
		/// <param name="window"></param>
		/// <returns></returns>
		private DockState DockStateEnabled(IDockable window)
		{
			// The result stays DockState.Default for any value the switch doesn't set, so enabling
			// then depends on whichever flags Default carries.
			DockState state = DockState.Default;

			// The switch matches exact values. A combined state such as Floating|Docked reaches
			// only its own case, which breaks without setting a mask.
			switch (window.DockState)
			{
				case DockState.Floating:
					state = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.Hidden;
					break;
				case DockState.Docked:
					state = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.AutoHide | DockState.Hidden;
					break;
				case DockState.TabbedDocument:
					state = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.Hidden;
					break;
				case DockState.AutoHide:
					state = DockState.Docked | DockState.AutoHide | DockState.Hidden;
					break;
				case DockState.Hidden:
					state = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.AutoHide | DockState.Hidden;
					break;
				case DockState.Default:
					state = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.AutoHide | DockState.Hidden;
					break;
				case DockState.Floating | DockState.Docked:
					break;
				case DockState.Floating | DockState.TabbedDocument:
					break;
				case DockState.Docked | DockState.TabbedDocument:
					break;
				case DockState.Floating | DockState.Docked | DockState.TabbedDocument:
					break;
				default:
					break;

			}
			return state;
		}

		#endregion

		#region Events Handling

		/// <summary>
		/// Perform the suitable operations on the dockable
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void item_Click(object sender, EventArgs e)
		{
			//Get the menu item where the event was raised
			RadMenuItemBase menuItem = sender as RadMenuItemBase;

			// Each case string must equal the text given in the constructor; changing an item's
			// text without changing its case sends clicks to default.
			if (menuItem != null)
			{
				//Get the text of the menu item to find out what it was clicked
				switch (menuItem.Text)
				{
					//Begin of drop context menu
					case "New Horizontal Tab Group":
						//If the dockable has a dock manager we can create new TabbedDocumentGroup
						if (this.dockable.DockManager != null)
						{
							(this.dockable.DockManager.PrimarySite as DockSite).NewHorizontalTabGroup(this.dockable);
						}
						break;
					// The group commands pass the dockable to the site, which carries out the
					// split; the menu keeps no state about groups.
					case "New Vertical Tab Group":
						if (this.dockable.DockManager != null)
						{
							(this.dockable.DockManager.PrimarySite as DockSite).NewVerticalTabGroup(this.dockable);
						}
						break;
					//End of drop context menu

					//Begin of tabs context menu
					case "Close":
						// Closing is done by the DockSite, not by the menu or the dockable.
						if (this.dockable.DockManager != null)
						{
							(this.dockable.DockManager.PrimarySite as DockSite).CloseDocument(this.dockable);
						}
						break;
					case "Close All But This":
						// This dockable is passed to CloseAllDocuments for the Close All But This
						// item.
						if (this.dockable.DockManager != null)
						{
							(this.dockable.DockManager.PrimarySite as DockSite).CloseAllDocuments(this.dockable);
						}
						break;
					// Moving between groups is left to the site; the menu does not check whether a
					// previous or next group exists.
					case "Move to Previous Tab Group":
						if (this.dockable.DockManager != null)
						{
							(this.dockable.DockManager.PrimarySite as DockSite).MoveToPreviousTabGroup(this.dockable);
						}
						break;
					case "Move to Next Tab Group":
						if (this.dockable.DockManager != null)
						{
							(this.dockable.DockManager.PrimarySite as DockSite).MoveToNextTabGroup(this.dockable);
						}
						break;
					//Begin of tabs context menu
					case "Floating":
						if (this.dockable.DockManager != null)
						{
							// The menu does not change DockState itself. It builds args holding
							// the target state, the current state as previous and the dockable,
							// then hands them to the manager. For example, choosing Floating on a
							// Docked window sends (Floating, Docked, dockable).
							DockingChangedEventArgs ev = new DockingChangedEventArgs(DockState.Floating, this.dockable.DockState, this.dockable);
							(this.dockable.DockManager as DockingManager).CallDockingStateChanged(this.dockable, ev);
						}
						break;
					case "Dockable":
						if (this.dockable.DockManager != null)
						{
							// Same pattern as Floating, with Docked as the target state.
							DockingChangedEventArgs ev = new DockingChangedEventArgs(DockState.Docked, this.dockable.DockState, this.dockable);
							(this.dockable.DockManager as DockingManager).CallDockingStateChanged(this.dockable, ev);
						}
						break;
					case "Tabbed Document":
						if (this.dockable.DockManager != null)
						{
							// Same pattern, with TabbedDocument as the target state.
							DockingChangedEventArgs ev = new DockingChangedEventArgs(DockState.TabbedDocument, this.dockable.DockState, this.dockable);
							(this.dockable.DockManager as DockingManager).CallDockingStateChanged(this.dockable, ev);
						}
						break;
					case "Auto Hide":
						if (this.dockable.DockManager != null)
						{
							// Same pattern, with AutoHide as the target state.
							DockingChangedEventArgs ev = new DockingChangedEventArgs(DockState.AutoHide, this.dockable.DockState, this.dockable);
							(this.dockable.DockManager as DockingManager).CallDockingStateChanged(this.dockable, ev);
						}
						break;
					case "Hide":
						if (this.dockable.DockManager != null)
						{
							// Same pattern, with Hidden as the target state.
							DockingChangedEventArgs ev = new DockingChangedEventArgs(DockState.Hidden, this.dockable.DockState, this.dockable);
							(this.dockable.DockManager as DockingManager).CallDockingStateChanged(this.dockable, ev);
						}
						break;
					//End of tabs context menu

					//Noting is to do because it only closes the context menu
					default:
						// Separators and Cancel land here; nothing is done beyond the menu
						// closing.
						break;
				}

			}
		}

		private void sysMenu_DropDownOpening(object sender, EventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// Shows the context menu at the specified location
		/// </summary>
		/// <param name="location"></param>
		public void Show(Point location)
		{
			// visible is computed once in the constructor, so changing TdiContextMenuVisible later
			// does not affect a menu that already exists.
			if (visible)
			{
				sysMenu.Show(location);
			}
		}

		#region Dispose Members

		/// <summary>
		/// Use this function to perform cleanup operations on unmanaged code.
		/// </summary>
		public void Dispose()
		{
			// Disposing the drop-down is the only cleanup done here.
			sysMenu.Dispose();
		}

		#endregion


		/// <summary>
		/// Set the properties of the parameter menu items.
		/// </summary>
		/// <param name="radMenuItem"></param>
		private void SetMenuItemProperties(RadMenuItemBase radMenuItem, string text)
		{
			// Separators also pass through here, so they too get the "RadMenuItem" class. Menu
			// element and owner are cleared before the item is added to sysMenu.
			radMenuItem.AccessibleDescription = "";
			radMenuItem.AccessibleName = "";
			radMenuItem.AccessibleRole = System.Windows.Forms.AccessibleRole.Default;
			radMenuItem.Class = "RadMenuItem";
			radMenuItem.MenuElement = null;
			radMenuItem.Owner = null;
			radMenuItem.Text = text;
			// The image-before-text relation matters only for items given an image by the other
			// overload.
			radMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			radMenuItem.ToolTipText = null;
		}

		/// <summary>
		/// Set the properties of the parameter menu items.
		/// </summary>
		/// <param name="radMenuItem"></param>
		private void SetMenuItemProperties(RadMenuItemBase radMenuItem, string text, Image image)
		{
			radMenuItem.AccessibleDescription = "";
			radMenuItem.AccessibleName = "";
			radMenuItem.AccessibleRole = System.Windows.Forms.AccessibleRole.Default;
			radMenuItem.Class = "RadMenuItem";
			radMenuItem.MenuElement = null;
			radMenuItem.Owner = null;
			radMenuItem.Text = text;
			radMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			radMenuItem.ToolTipText = null;
			// Only the New Horizontal and New Vertical Tab Group items use this overload; they are
			// the only items with an image.
			radMenuItem.Image = image;
		}
	}
}
