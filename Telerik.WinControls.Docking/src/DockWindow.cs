/*
 * Keeps one window's dock settings and turns changes to them into calls on its manager and on the
 * presenter of its pane. The DockState setter works out the transition from the current state and
 * calls the manager's Show, Hide, Float or SetDock, or the primary site's SetDocument. The manager
 * and site are set from outside through SetDockManager and SetDockingSite. The presenter and tab
 * are looked up on each use by searching the site's layout tree. Until a site is set, the
 * appearance setters only store their values. Event handlers live in the control's Events list
 * under static keys, and Activated and Deactivated fire only while a DockingManager processes
 * events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// The base of the windows the docking manager places: tool windows (DockPanel) and documents
	/// (DocumentPane). A user control that carries its dock state, position and sizes, its caption
	/// and button settings for the presenter, and its own dock context menu.
	/// </summary>
	[ToolboxItem(false)]
	public class DockWindow : UserControl, IDockable, ISupportDockingInternal, IDraggable, IToolWindowLayoutController, ISupportInitialize
	{
		/// <summary>
		/// Together with DEFAULT_HEIGHT this gives the starting docked size of 100 by 200.
		/// </summary>
		private const int DEFAULT_WIDTH = 100;
		private const int DEFAULT_HEIGHT = 200;

		/// <summary>The current state; the DockState setters of this class and its subclasses keep it.</summary>
		protected DockState dockState;

		/// <summary>The caption shown on the window's tab and in the presenter.</summary>
		protected string text = "DockWindow";

		/// <summary>The manager that placed the window; null while the window is not placed.</summary>
		protected IDockManager manager;

		/// <summary>
		/// Only a DockSite is useful here: every presenter, tab and node lookup casts this to
		/// DockSite and gets nothing for any other site.
		/// </summary>
		private IDockingSite site;
		/// <summary>
		/// Each instance starts with a fresh Guid; the ID setter can replace it.
		/// </summary>
		private Guid guid = Guid.NewGuid();
		private string description;
		private string toolTipText;
		private Image image;
		private DockPosition dockPosition;
		private Size dockSize = new Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);
		private Size floatSize = new Size(150, 300);
		private int minSize = 25;
		private bool captionVisible = true;
		private bool tabStripVisible = true;
		private bool closeButtonVisible = true;
		private bool hideButtonVisible = true;
		private bool dropDownButtonVisible = true;
		/// <summary>
		/// Created on first read of DockContextMenu and disposed in Dispose.
		/// </summary>
		private DockContextMenu dockContextMenu;

		/// <summary>
		/// These static keys are shared by all instances, so each window keeps one slot per event
		/// in its own Events list, and only events that have handlers take up storage.
		/// </summary>
		private static readonly object ActivatedEventKey = new object();
		private static readonly object DeactivatedEventKey = new object();
		private static readonly object ClosingEventKey = new object();
		private static readonly object ClosedEventKey = new object();

		public DockWindow()
		{
		}

		#region Events

		[Category("Action")]
		[Description("Occurs when the window is activated.")]
		public event EventHandler Activated
		{
			add { this.Events.AddHandler(ActivatedEventKey, value); }
			remove { this.Events.RemoveHandler(ActivatedEventKey, value); }
		}

		[Category("Action")]
		[Description("Occurs when the window is deactivated.")]
		public event EventHandler Deactivated
		{
			add { this.Events.AddHandler(DeactivatedEventKey, value); }
			remove { this.Events.RemoveHandler(DeactivatedEventKey, value); }
		}

		[Category("Action")]
		[Description("Occurs when the window is about to be hidden or closed; it can be cancelled.")]
		public event CancelEventHandler Closing
		{
			add { this.Events.AddHandler(ClosingEventKey, value); }
			remove { this.Events.RemoveHandler(ClosingEventKey, value); }
		}

		[Category("Action")]
		[Description("Occurs when the window has been hidden or closed.")]
		public event EventHandler Closed
		{
			add { this.Events.AddHandler(ClosedEventKey, value); }
			remove { this.Events.RemoveHandler(ClosedEventKey, value); }
		}

		/// <summary>Activation events are raised only while a docking manager processes events.</summary>
		private bool RaisesActivation
		{
			get
			{
				DockingManager dockingManager = this.manager as DockingManager;
				// A null manager, or one that is not a DockingManager, makes this false, so such a
				// window never raises Activated or Deactivated.
				return dockingManager != null && dockingManager.ProcessEvents;
			}
		}

		/// <summary>
		/// The sender argument is ignored; handlers always receive this window as sender.
		/// </summary>
		public void RaiseActivated(object sender, EventArgs e)
		{
			if (this.RaisesActivation)
			{
				EventHandler handler = (EventHandler)this.Events[ActivatedEventKey];
				if (handler != null)
				{
					handler(this, e);
				}
			}
		}

		public void RaiseDeactivated(object sender, EventArgs e)
		{
			if (this.RaisesActivation)
			{
				EventHandler handler = (EventHandler)this.Events[DeactivatedEventKey];
				if (handler != null)
				{
					handler(this, e);
				}
			}
		}

		/// <summary>Returns true when a handler cancelled the closing.</summary>
		public bool RaiseClosing(object sender, CancelEventArgs e)
		{
			// Closing and Closed do not check ProcessEvents. With no handler, the Cancel value the
			// caller set is returned unchanged.
			CancelEventHandler handler = (CancelEventHandler)this.Events[ClosingEventKey];
			if (handler != null)
			{
				handler(this, e);
			}
			return e.Cancel;
		}

		public void RaiseClosed(object sender, EventArgs e)
		{
			EventHandler handler = (EventHandler)this.Events[ClosedEventKey];
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion

		#region IDockable

		/// <summary>
		/// The manager of the window, or, for a window that was put into a docking site's controls
		/// (as the designer does) but not placed yet, the manager of that site.
		/// </summary>
		private IDockManager EffectiveManager
		{
			get
			{
				// A manager set through SetDockManager wins over the parent site's manager.
				if (this.manager != null)
				{
					return this.manager;
				}
				DockSite parentSite = this.Parent as DockSite;
				return parentSite != null ? parentSite.DockingManager : null;
			}
		}

		/// <summary>
		/// Gets or sets the state. DockedLeft docks the window at the left; a window in a docking
		/// site's controls is placed by that site's manager.
		/// </summary>
		[Category("Docking")]
		public DockState DockState
		{
			get { return this.dockState; }
			set
			{
				// DockedLeft is never stored. It sets the position to Left and becomes Docked. If
				// the window is already Docked, the method then returns at the next check, so only
				// the stored position changes and the window is not docked again.
				if (value == DockState.DockedLeft)
				{
					this.dockPosition = DockPosition.Left;
					value = DockState.Docked;
				}
				// Setting the current state again does nothing. In design mode, Floating is
				// ignored too.
				if (this.dockState == value || (this.DesignMode && value == DockState.Floating))
				{
					return;
				}
				IDockManager dockManager = this.EffectiveManager;
				// Coming back from Hidden or AutoHide to Docked or Default only asks the manager
				// to show the window; this branch does not assign dockState itself.
				if ((this.dockState == DockState.Hidden || this.dockState == DockState.AutoHide) && (value == DockState.Docked || value == DockState.Default))
				{
					if (dockManager != null)
					{
						dockManager.Show(this);
					}
				}
				else if (this.dockState == DockState.Docked && (value == DockState.Hidden || value == DockState.AutoHide))
				{
					if (dockManager != null)
					{
						// For Docked to AutoHide the flag is true. For Docked to Hidden it is
						// false.
						dockManager.Hide(this, value == DockState.AutoHide);
					}
				}
				else if ((this.dockState == DockState.TabbedDocument && value == DockState.AutoHide) ||
					(this.dockState == DockState.AutoHide && value == DockState.TabbedDocument))
				{
					// A direct change between TabbedDocument and AutoHide throws in design mode.
					// At run time it is ignored, and the state stays as it was.
					if (this.DesignMode)
					{
						throw new NotSupportedException("This is not a valid state change; change the state to Docked first.");
					}
				}
				else
				{
					// Every other change stores the new state first and then acts on it. For
					// example, Docked to Floating stores Floating and then calls Float. Without a
					// manager, only the stored value changes.
					this.dockState = value;
					if (dockManager != null)
					{
						switch (value)
						{
							case DockState.Floating:
								dockManager.Float(this);
								break;
							case DockState.Docked:
							case DockState.Default:
								dockManager.SetDock(this, this.dockPosition);
								break;
							case DockState.AutoHide:
								dockManager.Hide(this, true);
								break;
							case DockState.Hidden:
								dockManager.Hide(this);
								break;
							case DockState.TabbedDocument:
								// The document goes to the manager's primary site, not to the site
								// this window is in.
								dockManager.PrimarySite.SetDocument(this);
								break;
						}
					}
				}
			}
		}

		[Browsable(false)]
		public virtual DockType DockType
		{
			// The base class reports a tool window; this is virtual so subclasses can return
			// another type.
			get { return DockType.ToolWindow; }
		}

		[Browsable(false)]
		public DockPosition DockPosition
		{
			get { return this.dockPosition; }
			set { this.dockPosition = value; }
		}

		[Browsable(false)]
		public IDockManager DockManager
		{
			get { return this.manager; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDockingSite DockingSite
		{
			get { return this.site; }
		}

		[Category("Docking")]
		public Guid ID
		{
			get { return this.guid; }
			set { this.guid = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public override string Text
		{
			get { return this.text; }
			set
			{
				// The caption text is updated only when this window is its dock presenter's active
				// element. Its tab is updated whenever it exists.
				this.text = value;
				ILayoutPresenter presenter = this.DefaultPresenter;
				DockPresenterControl dockPresenter = presenter as DockPresenterControl;
				DocumentPresenterControl documentPresenter = presenter as DocumentPresenterControl;
				DockableTab tab = this.DockableTab;
				if (dockPresenter != null && dockPresenter.LayoutList != null && dockPresenter.LayoutList.ActiveElement == this)
				{
					dockPresenter.DockPresenterElement.CaptionElement.Text = value;
				}
				if (tab != null)
				{
					tab.Text = value;
				}
			}
		}

		[Category("Docking")]
		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		/// <summary>The tool tip the presenter shows for the window.</summary>
		[Category("Appearance")]
		[DefaultValue(null)]
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		/// <summary>The docked size; it is passed on to the window's pane in the layout.</summary>
		[Browsable(false)]
		public Size PreferredDockSize
		{
			get { return this.dockSize; }
			set
			{
				// The size is also written to the layout list node that holds this window, found
				// by searching from the site's root. If the window is not in the tree, it is only
				// stored here.
				this.dockSize = value;
				DockSite dockSite = this.site as DockSite;
				BinaryNode<LayoutList> node = dockSite != null ? dockSite.FindDockable(this, dockSite.RootNode) : null;
				if (node != null)
				{
					node.Value.PreferredDockSize = value;
				}
			}
		}

		[Browsable(false)]
		public Size PreferredFloatSize
		{
			get { return this.floatSize; }
			set { this.floatSize = value; }
		}

		[Category("Appearance")]
		[DefaultValue(null)]
		public Image Image
		{
			get { return this.image; }
			set
			{
				// The tab's image follows the window's image only while the tab exists.
				this.image = value;
				DockableTab tab = this.DockableTab;
				if (tab != null)
				{
					tab.Image = value;
				}
			}
		}

		/// <summary>Activates the window in its presenter, gives it the focus and raises Activated.</summary>
		public void Activate()
		{
			DockingManager dockingManager = this.manager as DockingManager;
			if (dockingManager != null)
			{
				// When a DockingManager is not processing events, nothing happens: no focus and no
				// event.
				if (!dockingManager.ProcessEvents)
				{
					return;
				}
				if (this.DockState == DockState.AutoHide)
				{
					// An auto-hidden window is first activated through the manager before its
					// presenter is updated.
					dockingManager.ActivateContent(this);
				}
			}
			ILayoutPresenter presenter = this.DefaultPresenter;
			if (presenter != null)
			{
				// The window becomes the active element of its pane's list before the presenter
				// activates, and the site's Deactivate is called afterwards with this presenter.
				presenter.LayoutList.ActiveElement = this;
				presenter.Activate();
				DockSite dockSite = this.site as DockSite;
				if (dockSite != null)
				{
					dockSite.Deactivate(presenter, true);
				}
			}
			this.Focus();
			// RaiseActivated checks ProcessEvents again, so without a DockingManager the window
			// still gets the focus but raises no event.
			this.RaiseActivated(this, EventArgs.Empty);
		}

		/// <summary>Shows the window again through its manager; without one nothing happens.</summary>
		public new void Show()
		{
			if (this.manager == null)
			{
				// Without a manager the method returns before base.Show, so the control's
				// visibility is left unchanged.
				return;
			}
			this.manager.Show(this);
			base.Show();
		}

		#endregion

		#region ISupportDockingInternal

		public void SetDockManager(IDockManager manager)
		{
			this.manager = manager;
		}

		public void SetDockingSite(IDockingSite site)
		{
			this.site = site;
		}

		/// <summary>Records the state without any of the transitions of the DockState setter.</summary>
		public void SetState(DockState state)
		{
			this.dockState = state;
		}

		#endregion

		#region Presenter

		/// <summary>The presenter of the window's pane, looked up in the site's layout tree.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ILayoutPresenter DefaultPresenter
		{
			get
			{
				DockSite dockSite = this.site as DockSite;
				if (dockSite != null)
				{
					// The search starts at the root node each time, so the cost grows with the
					// size of the layout tree; null means the window is not in the tree.
					BinaryNode<LayoutList> node = dockSite.FindDockable(this, dockSite.RootNode);
					if (node != null)
					{
						return node.Value.LayoutPresenter;
					}
				}
				return null;
			}
		}

		[Browsable(false)]
		public DockableTab DockableTab
		{
			get
			{
				ILayoutPresenter presenter = this.DefaultPresenter;
				// Only the two known presenter kinds can return a tab; any other presenter gives
				// null.
				if (presenter is DockPresenterControl)
				{
					return ((DockPresenterControl)presenter).DockPresenterElement.GetTabByElement(this);
				}
				if (presenter is DocumentPresenterControl)
				{
					return ((DocumentPresenterControl)presenter).DocumentPresenterElement.GetTabByElement(this);
				}
				return null;
			}
		}

		/// <summary>The menu the presenter's drop-down button, caption and tab show for this window.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DockContextMenu DockContextMenu
		{
			get
			{
				if (this.dockContextMenu == null)
				{
					this.dockContextMenu = new DockContextMenu(this);
				}
				return this.dockContextMenu;
			}
		}

		private DockPresenterElement DockPresenterElement
		{
			get
			{
				// Document presenters give null here, so for a window shown as a document the
				// ToolWindow setters below only store their values.
				DockPresenterControl presenter = this.DefaultPresenter as DockPresenterControl;
				return presenter != null ? presenter.DockPresenterElement : null;
			}
		}

		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool CaptionVisible
		{
			get { return this.captionVisible; }
			set
			{
				// The value is stored even when there is no dock presenter; the presenter is
				// updated only when one exists right now.
				this.captionVisible = value;
				if (this.DockPresenterElement != null)
				{
					this.DockPresenterElement.CaptionVisible = value;
				}
			}
		}

		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool TabStripVisible
		{
			get { return this.tabStripVisible; }
			set
			{
				this.tabStripVisible = value;
				if (this.DockPresenterElement != null)
				{
					this.DockPresenterElement.TabStripVisible = value;
				}
			}
		}

		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool CloseButtonVisible
		{
			get { return this.closeButtonVisible; }
			set
			{
				this.closeButtonVisible = value;
				if (this.DockPresenterElement != null)
				{
					this.DockPresenterElement.CaptionElement.CloseButtonVisible = value;
				}
			}
		}

		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool HideButtonVisible
		{
			get { return this.hideButtonVisible; }
			set
			{
				this.hideButtonVisible = value;
				if (this.DockPresenterElement != null)
				{
					this.DockPresenterElement.CaptionElement.HideButtonVisible = value;
				}
			}
		}

		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool DropDownButtonVisible
		{
			get { return this.dropDownButtonVisible; }
			set
			{
				this.dropDownButtonVisible = value;
				if (this.DockPresenterElement != null)
				{
					this.DockPresenterElement.CaptionElement.DropDownButtonVisible = value;
				}
			}
		}

		[Category("ToolWindow")]
		[DefaultValue(25)]
		public int MinSize
		{
			get { return this.minSize; }
			set { this.minSize = value; }
		}

		#endregion

		#region IDraggable

		/// <summary>Windows are dragged through their presenter; they bring no drag manager of their own.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDragManager DragManager
		{
			// This always returns null, and the setter discards its value.
			get { return null; }
			set { }
		}

		public virtual void OnDragBegan()
		{
		}

		public virtual void OnDragEnded()
		{
		}

		[Browsable(false)]
		public Rectangle DragableFrame
		{
			// The window's display rectangle, converted to screen coordinates.
			get { return this.RectangleToScreen(this.DisplayRectangle); }
		}

		#endregion

		#region ISupportInitialize

		/// <summary>
		/// Initialization brackets do nothing for this window.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// The menu is disposed only on an explicit dispose. Setting the field to null makes
			// the DockContextMenu getter create a new menu if it is read afterwards.
			if (disposing && this.dockContextMenu != null)
			{
				this.dockContextMenu.Dispose();
				this.dockContextMenu = null;
			}
			base.Dispose(disposing);
		}
	}
}
