/*
 * Builds the right-click menu for one dockable window: a fixed set of items is created once in the
 * constructor, and each time the menu opens every item is hidden and only those that fit the
 * window's current state are shown again. Document windows and windows in the TabbedDocument state
 * get the tabbed-document menu, which takes its commands from the primary DockSite's flags and
 * from TdiContextMenuMode. Other windows get the five dock-state items. Clicking a tab command
 * calls the matching DockSite method. Clicking a dock-state item asks the DockingManager to raise
 * a docking-state change. DockMenuItem supplies the target state that each item carries.
 */
using System;
using System.Collections.Generic;
using Telerik.WinControls.UI;
using Telerik.WinControls.Docking.Enumerations;
using System.ComponentModel;
using Telerik.WinControls.Docking;

namespace Telerik.WinControls.Docking
{
	[ToolboxItem(false)]
	public class DockContextMenu : RadDropDownMenu
	{
		/// <summary>
		/// Every menu entry, created once in InitMenu and keyed by a fixed name such as "Close" or
		/// "Separator3". The build methods and GetDefaultItem look items up by these keys, so
		/// renaming a key means renaming it at every place it is indexed.
		/// </summary>
		Dictionary<string, RadMenuItemBase> menus = new Dictionary<string, RadMenuItemBase>();
		/// <summary>
		/// The window the menu acts on. Every build and every click reads its DockState, DockType
		/// or DockManager, so it must not be null.
		/// </summary>
		IDockable dockable = null;
		/// <summary>
		/// Chooses which tabbed-document layout BuildTdiContextMenu shows, DropContext or
		/// TabContext. Any other value leaves every item collapsed.
		/// </summary>
		TdiContextMenuMode tdiMode;

		/// <summary>
		/// The dockable is stored before InitMenu runs because InitMenu reads its DockManager to
		/// pick localized texts.
		/// </summary>
		public DockContextMenu(IDockable dockable)
		{
			this.dockable = dockable;
			InitMenu();
		}

        /// <summary>
        /// Reports the stock RadDropDownMenu theme class name, so theming looks this menu up under
        /// that name. Assigned values are ignored.
        /// </summary>
        public override string ThemeClassName
		{
			get
			{
				return "Telerik.WinControls.UI.RadDropDownMenu";
			}
			set { }
		}

		public TdiContextMenuMode TdiContextMenuMode
		{
			get
			{
				return tdiMode;
			}

			set
			{
				tdiMode = value;
			}
		}

		public IDockable DockWindow
		{
			get
			{
				return dockable;
			}
		}

		/// <summary>
		/// Looks up an entry by its InitMenu key. Returns null when the key is unknown or when the
		/// entry is not a DockMenuItem.
		/// </summary>
		public DockMenuItem GetDefaultItem(string name)
		{
			if (menus.ContainsKey(name))
				return menus[name] as DockMenuItem;
			else
				return null;
		}

		/// <summary>
		/// Unhooks Current_Click from every entry that InitMenu subscribed, after the base disposal
		/// has run.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			Dictionary<string,RadMenuItemBase>.ValueCollection.Enumerator e = menus.Values.GetEnumerator();
			while(e.MoveNext())
			{				
				((RadItem)(e.Current)).Click -= new EventHandler(Current_Click);
			}
		}

		/// <summary>
		/// The menu is rebuilt on every opening from the dockable's current DockType and DockState.
		/// Layout is suspended while the many visibility changes are made and resumed once before
		/// the base opening logic runs.
		/// </summary>
		protected override void OnDropDownOpening(CancelEventArgs args)
		{
			this.RootElement.SuspendLayout();
			if (dockable.DockType == DockType.Document || dockable.DockState == DockState.TabbedDocument)
				BuildTdiContextMenu();
			else
				BuildToolWindowContextMenu();
			this.RootElement.ResumeLayout(true);
			base.OnDropDownOpening(args);
		}

		/// <summary>
		/// Creates each entry once and adds it to Items while enumerating the dictionary. Later
		/// builds only toggle visibility, enabled and checked state; they never add or remove
		/// items.
		/// </summary>
		private void InitMenu()
		{
			// Current_Click dispatches the tab commands by comparing item Text with these exact
			// English strings. Changing the text of Close, Close All But This or the tab-group
			// items therefore means changing the matching case labels as well.
			menus["Close"] = new DockMenuItem(DockState.TabbedDocument, "Close");
			menus["CloseAll"] = new DockMenuItem(DockState.TabbedDocument, "Close All But This"); 

			menus["Separator1"] = new RadMenuSeparatorItem();
			menus["Floating"] = new DockMenuItem(DockState.Floating, "Floating");
			menus["Dockable"] = new DockMenuItem(DockState.Docked, "Dockable");
			menus["TabbedDocument"] = new DockMenuItem(DockState.TabbedDocument, "Tabbed Document");
			menus["AutoHide"] = new DockMenuItem(DockState.AutoHide, "Auto Hide");
			menus["Hide"] = new DockMenuItem(DockState.Hidden, "Hide");

			menus["Separator2"] = new RadMenuSeparatorItem();
			menus["HorizontalTabGroup"] = new DockMenuItem(DockState.TabbedDocument, "New Horizontal Tab Group");
			menus["VerticalTabGroup"] = new DockMenuItem(DockState.TabbedDocument, "New Vertical Tab Group");

			menus["Separator3"] = new RadMenuSeparatorItem();
			menus["MoveToPrevious"] = new DockMenuItem(DockState.TabbedDocument, "Move to Previous Tab Group");
			menus["MoveToNext"] = new DockMenuItem(DockState.TabbedDocument, "Move to Next Tab Group");

			menus["Separator4"] = new RadMenuSeparatorItem();

			// Cancel carries DockState.Default, which Current_Click treats as no state change.
			menus["Cancel"] = new DockMenuItem(DockState.Default, "Cancel");

			// Only the five dock-state items are localized, and only when the manager is a
			// DockingManager. Their clicks are handled through DockMenuItem.DockState rather than
			// Text, so localizing them does not affect dispatch.
			DockingManager dockManager = dockable.DockManager as DockingManager;
			if (dockManager != null)
			{
				((RadItem)menus["Floating"]).Text = dockManager.LocalizationSettings.FloatingText;
				((RadItem)menus["Dockable"]).Text = dockManager.LocalizationSettings.DockableText;
				((RadItem)menus["TabbedDocument"]).Text = dockManager.LocalizationSettings.TabbedDocumentText;
				((RadItem)menus["AutoHide"]).Text = dockManager.LocalizationSettings.AutoHideText;
				((RadItem)menus["Hide"]).Text = dockManager.LocalizationSettings.HideText;
			}

			// Each entry gets image-before-text layout, joins Items, and is wired to the shared
			// Current_Click handler that Dispose later unhooks.
			Dictionary<string,RadMenuItemBase>.ValueCollection.Enumerator e = menus.Values.GetEnumerator();
			while(e.MoveNext())
			{			
				((RadButtonItem)(e.Current)).TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;		
				Items.Add((RadItem)(e.Current));
				
				((RadItem)(e.Current)).Click += new EventHandler(Current_Click);
			}
		}


		#region TAB ContextMenu handlers
		/// <summary>
		/// Resets the menu before each build by collapsing every entry and unchecking every
		/// DockMenuItem, so each build method only turns on what applies. Enabled is not reset
		/// here.
		/// </summary>
		private void HideAllItems()
		{
			Dictionary<string,RadMenuItemBase>.ValueCollection.Enumerator e = menus.Values.GetEnumerator();
			while(e.MoveNext())
			{
				((RadElement)(e.Current)).Visibility = ElementVisibility.Collapsed;
				DockMenuItem m = e.Current as DockMenuItem;
				if (m != null)
				{
					m.IsChecked = false;
				}
			}
		}

		/// <summary>
		/// Example: a window in AutoHide whose manager allows docking, hiding and floating.
		/// DockStateEnabled gives Docked, AutoHide and Hidden, so Floating and TabbedDocument start
		/// disabled. The Allow flags then re-enable Floating. The AutoHide case disables Floating,
		/// AutoHide and TabbedDocument again and checks AutoHide. Only Dockable and Hide end up
		/// enabled.
		/// </summary>
		private void BuildToolWindowContextMenu()
		{
			HideAllItems();

			// The enabled state set from this mask is partly overwritten below by the manager's
			// Allow flags and the per-state switch, in that order, and the final floating-site
			// check can only disable AutoHide further.
			DockState dsEnabled = DockStateEnabled(dockable);

			((RadElement)menus["Floating"]).Visibility = ElementVisibility.Visible;
			((RadElement)menus["Floating"]).Enabled = ((dsEnabled & DockState.Floating) == DockState.Floating);
			((DockMenuItem)menus["Floating"]).IsChecked = ((dockable.DockState & DockState.Floating) == DockState.Floating);

			((RadElement)menus["Dockable"]).Visibility = ElementVisibility.Visible;
			((RadElement)menus["Dockable"]).Enabled = ((dsEnabled & DockState.Docked) == DockState.Docked);
			((DockMenuItem)menus["Dockable"]).IsChecked = ((dockable.DockState & DockState.Docked) == DockState.Docked);

			((RadElement)menus["TabbedDocument"]).Visibility = ElementVisibility.Visible;
			((RadElement)menus["TabbedDocument"]).Enabled = ((dsEnabled & DockState.TabbedDocument) == DockState.TabbedDocument);
			((DockMenuItem)menus["TabbedDocument"]).IsChecked = ((dockable.DockState & DockState.TabbedDocument) == DockState.TabbedDocument);

			((RadElement)menus["AutoHide"]).Visibility = ElementVisibility.Visible;
			((RadElement)menus["AutoHide"]).Enabled = ((dsEnabled & DockState.AutoHide) == DockState.AutoHide);
			((DockMenuItem)menus["AutoHide"]).IsChecked = ((dockable.DockState & DockState.AutoHide) == DockState.AutoHide);

			((RadElement)menus["Hide"]).Visibility = ElementVisibility.Visible;
			((RadElement)menus["Hide"]).Enabled = ((dsEnabled & DockState.Hidden) == DockState.Hidden);
			((DockMenuItem)menus["Hide"]).IsChecked = ((dockable.DockState & DockState.Hidden) == DockState.Hidden);

			((RadElement)menus["AutoHide"]).Enabled = dockable.DockManager.AllowHiding;
			((RadElement)menus["Dockable"]).Enabled = dockable.DockManager.AllowDocking;
			((RadElement)menus["Floating"]).Enabled = dockable.DockManager.AllowFloating;
			((RadElement)menus["Hide"]).Enabled = dockable.DockManager.AllowHiding;


			// This switch runs after the Allow flags and only ever sets Enabled to false, so it
			// can narrow their result but never widen it. States with no case, such as Hidden,
			// keep the Allow-flag result.
			switch(dockable.DockState)
			{
				case DockState.Floating:
					((RadElement)menus["AutoHide"]).Enabled = false;
					((RadElement)menus["Hide"]).Enabled = false;
					((DockMenuItem)menus["AutoHide"]).IsChecked = false;
					break;
				case DockState.Docked:
					((DockMenuItem)menus["Dockable"]).IsChecked = true;					
					break;
				case DockState.TabbedDocument:
					((RadElement)menus["AutoHide"]).Enabled = false;
					((DockMenuItem)menus["TabbedDocument"]).IsChecked = true;
					break;
				case DockState.AutoHide:
					((RadElement)menus["Floating"]).Enabled = false;
					((RadElement)menus["AutoHide"]).Enabled = false;
					((RadElement)menus["TabbedDocument"]).Enabled = false;
					((DockMenuItem)menus["AutoHide"]).IsChecked = true;
					break;
			}

			((RadElement)menus["AutoHide"]).Enabled = ((RadElement)menus["AutoHide"]).Enabled && (dockable.DockingSite == null || dockable.DockingSite.DockingSiteType != DockingSiteType.FloatingContainerSite);
		}

		/// <summary>
		/// A separator is shown only when the group it introduces has at least one command present.
		/// The exception is Separator4, which always precedes Cancel in DropContext.
		/// </summary>
		private void BuildTdiContextMenu()
		{
			HideAllItems();

			// If TdiContextMenuVisible is off, the menu stays fully collapsed from HideAllItems.
			// This cast requires the manager to be a DockingManager.
			if (!((DockingManager)dockable.DockManager).TdiContextMenuVisible)
				return;

            // The flags are tested one at a time. Example: in DropContext, flags holding only
            // NewVerticalTabGroup show New Vertical Tab Group, Separator4 and Cancel. The cast
            // requires the primary site to be a DockSite.
            TabbedDocumentContextCommandTypes commands = ((DockSite)dockable.DockManager.PrimarySite).GetTabbedDocumentContext(dockable);

			// DropContext shows the tab-group creation and move commands followed by Cancel. The
			// close commands and the dock-state items stay collapsed.
			if (tdiMode == TdiContextMenuMode.DropContext)
			{
				if ((commands & TabbedDocumentContextCommandTypes.NewHorizontalTabGroup) == TabbedDocumentContextCommandTypes.NewHorizontalTabGroup)
				{
					((RadElement)menus["HorizontalTabGroup"]).Visibility = ElementVisibility.Visible;
				}

				if ((commands & TabbedDocumentContextCommandTypes.NewVerticalTabGroup) == TabbedDocumentContextCommandTypes.NewVerticalTabGroup)
				{
					((RadElement)menus["VerticalTabGroup"]).Visibility = ElementVisibility.Visible;
				}

				if (menus.Count > 0 && (((commands & TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) == TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) ||
					((commands & TabbedDocumentContextCommandTypes.MoveToNextTabGroup) == TabbedDocumentContextCommandTypes.MoveToNextTabGroup)))
				{
					((RadElement)menus["Separator3"]).Visibility = ElementVisibility.Visible;
				}

				if ((commands & TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) == TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup)
				{
					((RadElement)menus["MoveToPrevious"]).Visibility = ElementVisibility.Visible;
				}

				if ((commands & TabbedDocumentContextCommandTypes.MoveToNextTabGroup) == TabbedDocumentContextCommandTypes.MoveToNextTabGroup)
				{
					((RadElement)menus["MoveToNext"]).Visibility = ElementVisibility.Visible;
				}

				if (menus.Count > 0)
				{
					((RadElement)menus["Separator4"]).Visibility = ElementVisibility.Visible;
				}

				((RadElement)menus["Cancel"]).Visibility = ElementVisibility.Visible;

			}
			else if (tdiMode == TdiContextMenuMode.TabContext)
			{
				// TabContext shows the close commands, the dock-state items when
				// ToolWindowCommands is set, and the tab-group commands. It has no Cancel entry.
				if ((commands & TabbedDocumentContextCommandTypes.Close) == TabbedDocumentContextCommandTypes.Close)
				{
					((RadElement)menus["Close"]).Visibility = ElementVisibility.Visible;
				}

				if ((commands & TabbedDocumentContextCommandTypes.CloseAllButThis) == TabbedDocumentContextCommandTypes.CloseAllButThis)
				{
					((RadElement)menus["CloseAll"]).Visibility = ElementVisibility.Visible;
				}

				if (menus.Count > 0 && (commands & TabbedDocumentContextCommandTypes.ToolWindowCommands) == TabbedDocumentContextCommandTypes.ToolWindowCommands)
				{
					((RadElement)menus["Separator1"]).Visibility = ElementVisibility.Visible;
				}

				// Here Enabled comes only from DockStateEnabled; the manager's Allow flags and the
				// per-state narrowing of BuildToolWindowContextMenu are not applied.
				if ((commands & TabbedDocumentContextCommandTypes.ToolWindowCommands) == TabbedDocumentContextCommandTypes.ToolWindowCommands)
				{
					DockState dsEnabled = DockStateEnabled(dockable);

					((RadElement)menus["Floating"]).Visibility = ElementVisibility.Visible;
					((RadElement)menus["Floating"]).Enabled = ((dsEnabled & DockState.Floating) == DockState.Floating);
					((DockMenuItem)menus["Floating"]).IsChecked = ((dockable.DockState & DockState.Floating) == DockState.Floating);

					((RadElement)menus["Dockable"]).Visibility = ElementVisibility.Visible;
					((RadElement)menus["Dockable"]).Enabled = ((dsEnabled & DockState.Docked) == DockState.Docked);
					((DockMenuItem)menus["Dockable"]).IsChecked = ((dockable.DockState & DockState.Docked) == DockState.Docked);

					((RadElement)menus["TabbedDocument"]).Visibility = ElementVisibility.Visible;
					((RadElement)menus["TabbedDocument"]).Enabled = ((dsEnabled & DockState.TabbedDocument) == DockState.TabbedDocument);
					((DockMenuItem)menus["TabbedDocument"]).IsChecked = ((dockable.DockState & DockState.TabbedDocument) == DockState.TabbedDocument);

					((RadElement)menus["AutoHide"]).Visibility = ElementVisibility.Visible;
					((RadElement)menus["AutoHide"]).Enabled = ((dsEnabled & DockState.AutoHide) == DockState.AutoHide);
					((DockMenuItem)menus["AutoHide"]).IsChecked = ((dockable.DockState & DockState.AutoHide) == DockState.AutoHide);

					((RadElement)menus["Hide"]).Visibility = ElementVisibility.Visible;
					((RadElement)menus["Hide"]).Enabled = ((dsEnabled & DockState.Hidden) == DockState.Hidden);
					((DockMenuItem)menus["Hide"]).IsChecked = ((dockable.DockState & DockState.Hidden) == DockState.Hidden);
				}

				if (menus.Count > 0 && (((commands & TabbedDocumentContextCommandTypes.NewHorizontalTabGroup) == TabbedDocumentContextCommandTypes.NewHorizontalTabGroup) ||
					((commands & TabbedDocumentContextCommandTypes.NewVerticalTabGroup) == TabbedDocumentContextCommandTypes.NewVerticalTabGroup )))
				{
					((RadElement)menus["Separator2"]).Visibility = ElementVisibility.Visible;
				}

				if ((commands & TabbedDocumentContextCommandTypes.NewHorizontalTabGroup) == TabbedDocumentContextCommandTypes.NewHorizontalTabGroup)
				{
					((RadElement)menus["HorizontalTabGroup"]).Visibility = ElementVisibility.Visible;
				}

				if ((commands & TabbedDocumentContextCommandTypes.NewVerticalTabGroup) == TabbedDocumentContextCommandTypes.NewVerticalTabGroup)
				{
					((RadElement)menus["VerticalTabGroup"]).Visibility = ElementVisibility.Visible;
				}


                if (menus.Count > 0 && (((commands & TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) == TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) ||
					((commands & TabbedDocumentContextCommandTypes.MoveToNextTabGroup) == TabbedDocumentContextCommandTypes.MoveToNextTabGroup)))
				{
					((RadElement)menus["Separator3"]).Visibility = ElementVisibility.Visible;
				}

				if ((commands & TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup) == TabbedDocumentContextCommandTypes.MoveToPreviousTabGroup)
				{
					((RadElement)menus["MoveToPrevious"]).Visibility = ElementVisibility.Visible;
				}

				if ((commands & TabbedDocumentContextCommandTypes.MoveToNextTabGroup) == TabbedDocumentContextCommandTypes.MoveToNextTabGroup)
				{
					((RadElement)menus["MoveToNext"]).Visibility = ElementVisibility.Visible;
				}


			}
		}

		/// <summary>
		/// Maps the window's current state to the states offered as enabled. AutoHide windows
		/// cannot float or become tabbed documents. Floating and TabbedDocument windows cannot
		/// auto-hide. Docked, Hidden and Default allow all five. A state without a case leaves the
		/// result at DockState.Default.
		/// </summary>
		private DockState DockStateEnabled(IDockable window)
		{
			DockState ds = DockState.Default;

			switch (window.DockState)
			{
				case DockState.Floating:
					ds = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.Hidden;
					break;
				case DockState.Docked:
					ds = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.AutoHide | DockState.Hidden;
					break;
				case DockState.TabbedDocument:
					ds = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.Hidden;
					break;
				case DockState.AutoHide:
					ds =  DockState.Docked | DockState.AutoHide | DockState.Hidden;
					break;
				case DockState.Hidden:
					ds = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.AutoHide | DockState.Hidden;
					break;
				case DockState.Default:
					ds = DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.AutoHide | DockState.Hidden;
					break;
			}
			return ds;
		}

		#endregion

		#region Click handlers
		/// <summary>
		/// Tab commands are recognised by their English Text and forwarded, together with this
		/// dockable, to the primary DockSite. Each of those cases returns at once, so the
		/// TabbedDocument state those items carry is never used. Everything else falls through to
		/// the state change below.
		/// </summary>
		private void Current_Click(object sender, EventArgs e)
		{
			RadMenuItem item = sender as RadMenuItem;
			if (item != null)
			{
				switch (item.Text)
				{
					case "New Horizontal Tab Group":
						if (dockable.DockManager != null)
						{
							(dockable.DockManager.PrimarySite as DockSite).NewHorizontalTabGroup(dockable);
						}
						return;
					case "New Vertical Tab Group":
						if (dockable.DockManager != null)
						{
							(dockable.DockManager.PrimarySite as DockSite).NewVerticalTabGroup(dockable);
						}
						return;
					case "Close":
						if (dockable.DockManager != null)
						{
							(dockable.DockManager.PrimarySite as DockSite).CloseDocument(dockable);
						}
						return;
					case "Close All But This":
						if (dockable.DockManager != null)
						{
							(dockable.DockManager.PrimarySite as DockSite).CloseAllDocuments(dockable);
						}
						return;
					case "Move to Previous Tab Group":
						if (dockable.DockManager != null)
						{
							(dockable.DockManager.PrimarySite as DockSite).MoveToPreviousTabGroup(dockable);
						}
						return;
					case "Move to Next Tab Group":
						if (dockable.DockManager != null)
						{
							(dockable.DockManager.PrimarySite as DockSite).MoveToNextTabGroup(dockable);
						}
						return;
				}
			}

			// Dock-state items other than Cancel make the DockingManager raise a docking change
			// built from the item's state and then the window's current state. For example,
			// clicking Floating on a docked window passes Floating and then Docked. The sender is
			// cast to DockMenuItem, so any clickable entry that reaches this point must be one.
			if (dockable != null && ((DockMenuItem)(sender)).DockState != DockState.Default)
			{
				DockingChangedEventArgs args = new DockingChangedEventArgs(((DockMenuItem)sender).DockState, dockable.DockState, dockable);
				(dockable.DockManager as DockingManager).CallDockingStateChanged(dockable, args);
			}
		}
		#endregion
	}
}
