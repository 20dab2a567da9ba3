using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Telerik.WinControls.UI;
using Telerik.WinControls;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// Represents a tool window that inehirent the Form class. 
	/// Should be used as the IDockable base class.
	/// </summary>
	[ToolboxItem(false)]
	public class UserDockForm : System.Windows.Forms.Form, IDockable, ISupportDockingInternal, IDraggable, IToolWindowLayoutController, ILayoutController
	{
		#region Constans

		/// <summary>
		/// The docked default is 100 by 200. The constructor sets a separate floating default of
		/// 150 by 300.
		/// </summary>
		const int DEFAULT_WIDHT = 100;
		const int DEFAULT_HEIGHT = 200;

		#endregion

		#region Fields

		private string description;
		private System.Drawing.Image image;
		static readonly object ActivatedEventKey = new object();
		static readonly object DeactivatedEventKey = new object();
		static readonly object ClosingEventKey = new object();
		static readonly object ClosedEventKey = new object();

		private DockState dockState;
		private DockPosition dockPos;
		private IDockManager manager;
		private IDockingSite site;
		private Size dockSize;
		private Size floatSize;

		#endregion

		#region ISupportDockingInternal implementation

		/// <summary>
		/// Gets or sets the decription.
		/// </summary>
		[Category("Docking")]
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}

		#endregion

		/// <summary>
		/// Each instance gets a fresh identifier when it is built. The ID getter makes a new one if
		/// the ID was set to Guid.Empty.
		/// </summary>
		private Guid guid = Guid.NewGuid();
		private int minSize = 25;
		private bool captionVisible = true;
		private bool tabStripVisible = true;
		private bool closeButtonVisible = true;
		private bool hideButtonVisible = true;
		private bool dropDownButtonVisible = true;

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		public UserDockForm()
		{
			InitializeComponent();

			// TopLevel must be false so the form can be parented inside a docking site control
			// like an ordinary child. Windows Forms refuses to add a top-level form to another
			// control's Controls collection.
			this.TopLevel = false;
			// There is no border because the hosting presenter supplies the caption and tabs
			// around the form.
			this.FormBorderStyle = FormBorderStyle.None;
			this.dockSize = new Size(DEFAULT_WIDHT, DEFAULT_HEIGHT);
			this.floatSize = new Size(150, 300);
		}

		internal void RecreateStyles()
		{
			// Double buffering and a full repaint on resize keep the form from flickering while a
			// dock presenter resizes it.
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		#region Public Methods

		/// <summary>
		/// Closes the control. Hides the control if it is in the docked or tab strip mode.
		/// </summary>
		public new void Close()
		{
			// The manager detaches the window first, and only then does the form itself close.
			// Without a manager the form simply closes.
			if (this.DockManager != null)
				this.DockManager.Remove(this);
			base.Close();
		}

		/// <summary>
		/// Shows the control.
		/// </summary>
		public new void Show()
		{
			// Without a manager, Show returns before base.Show, so an unregistered form stays
			// invisible.
			if (this.DockManager == null)
				return;

			// The manager places the window in its site before the form is made visible.
			this.DockManager.Show(this);
			base.Show();
		}

		/// <summary>
		/// Dock the control to the specified window.
		/// </summary>
		/// <param name="window">Specifies the window to dock to.</param>
		/// <param name="dockPosition">The docking position.</param>
		public void DockTo(IDockable window, DockPosition dockPosition)
		{
			// The request is ignored when no manager is set.
			if (this.DockManager == null)
				return;

			this.DockManager.SetDock(this, window, dockPosition);
		}

		/// <summary>
		/// Gets or sets the UserDockForm state.
		/// Throws exception if the UserDockForm is a document window and you try to set its
		/// state to the AutoHide.
		/// </summary>
		/// <exception cref="System.NotSupportedException">You try to set UserDockForm state
		/// to AutoHide when it is a document window.</exception>
		[Category("Docking")]
		public DockState DockState
		{
			get
			{
				return this.dockState;
			}
			set
			{
				// Setting the current state again does nothing. Floating is refused at design time
				// so the form stays on the designer surface.
				if (this.dockState == value || (this.DesignMode && value == DockState.Floating))
					return;

				// Leaving Hidden or AutoHide for Docked or Default goes through Show so the
				// manager can restore the window. The field is not assigned on this path; SetState
				// is how the new state gets recorded.
				if ((this.dockState == DockState.Hidden || this.dockState == DockState.AutoHide) && 
					(value == DockState.Docked || value == DockState.Default))
				{
					this.Show();
					return;
				}

				// Moving from Docked to Hidden or AutoHide is handed to the manager. The field is
				// left for the manager to update, and nothing happens without a manager.
				if (this.dockState == DockState.Docked && (value == DockState.Hidden || value == DockState.AutoHide))
				{
					if (this.DockManager != null)
						this.DockManager.Hide(this, value == DockState.AutoHide);
				}
					
				else if (this.dockState == DockState.TabbedDocument && value == DockState.AutoHide)
				{
					// This combination throws only at design time. At run time the request is
					// ignored and the state stays TabbedDocument.
					if (this.DesignMode)
						throw new NotSupportedException("This is not valid state for tabbed document container.");
				}
				else if (this.dockState == DockState.AutoHide && value == DockState.TabbedDocument)
				{
					// Throws only at design time, as above. At run time the window stays AutoHide.
					if (this.DesignMode)
						throw new NotSupportedException("This is not valid state for UserDockForm.");
				}
				else
				{	
					// The field is assigned before the manager is called, so the manager sees the
					// new state. With no manager the value is only stored, which lets the state be
					// set before the form is registered.
					this.dockState = value;
					if (this.manager == null)
						return;

					// Combined flag values are accepted as state but start no manager action.
					switch (this.dockState)
					{
						case DockState.Floating | DockState.Docked:
							break;
						case DockState.Floating | DockState.TabbedDocument:
							break;
						case DockState.Docked | DockState.TabbedDocument:
							break;
						case DockState.Floating | DockState.Docked | DockState.TabbedDocument:
							break;
						case DockState.Floating:
							this.DockManager.Float(this);
							break;
						case DockState.Docked:
							this.DockManager.SetDock(this, this.DockPosition);
							break;
						case DockState.AutoHide:
							this.DockManager.Hide(this, true);
							break;
						case DockState.Hidden:
							this.DockManager.Hide(this);
							break;
						case DockState.TabbedDocument:
							// Documents always go to the manager's primary site.
							this.DockManager.PrimarySite.SetDocument(this);
							break;
						// Default is handled the same way as Docked, at the stored DockPosition.
						case DockState.Default:
							this.DockManager.SetDock(this, this.DockPosition);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Gets the dock window's dock type.
		/// </summary>
		[Browsable(false)]
		public DockType DockType
		{
			get
			{
				return DockType.Document;
			}
		}

		/// <summary>
		/// Gets the docked window's dock position.
		/// </summary>
		[ReadOnly(true)]
		[Browsable(false)]
		public DockPosition DockPosition
		{
			get
			{
				return this.dockPos;
			}
			set
			{
				this.dockPos = value;
			}
		}

		/// <summary>
		/// Gets/Sets the preffered dock size for the dock window,
		/// ot the preffered width in case of A None-Document window,
		/// docked horizontally.
		/// </summary>
		[Browsable(false)]
		public Size PreferredDockSize
		{
			get
			{
				return this.dockSize;
			}
			set
			{
				this.dockSize = value;
				// The layout list is kept in step so a hosted window takes the new size.
				if (this.DefaultPresenter != null)
				{
					this.DefaultPresenter.LayoutList.PreferredDockSize = this.dockSize;
				}
			}
		}

		/// <summary>
		/// Gets /Sets the preffered float size for the dock window, 
		/// ot the preffered width in case of A None-Document window,
		/// floating horizontally.
		/// </summary>
		[Browsable(false)]
		public Size PreferredFloatSize
		{
			get
			{
				return this.floatSize;
			}
			set
			{
				this.floatSize = value;
			}
		}

		/// <summary>
		/// Gets the dock's window manager.
		/// </summary>
		[Browsable(false)]
		public IDockManager DockManager
		{
			get
			{
				return this.manager;
			}
		}

		/// <summary>
		/// Gets or sets the dock window's name.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Renaming updates the document tab and re-lays out the strip so the tab fits the
				// new caption. Tabs in a DockPresenterControl are not touched here.
				if (this.DefaultPresenter != null)
				{
					DocumentPresenterControl presenter = this.DefaultPresenter as DocumentPresenterControl;
					if (presenter != null)
					{
						DockableTab tab = presenter.DocumentPresenterElement.GetTabByElement(this) as DockableTab;
						if (tab != null)
						{
							tab.Text = base.Text;
							presenter.DocumentPresenterElement.TabStripElement.PerformLayoutCore(tab);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the control's docking site.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IDockingSite DockingSite
		{
			get
			{
				return this.site;
			}
		}

		#endregion

		/// <summary>
		/// Activates the control.
		/// </summary>
		public new void Activate()
		{
			base.Activate();
			// If a DockingManager has ProcessEvents off, activation stops right after
			// base.Activate. In that case the presenter is not activated, focus is not set and
			// Activated is not raised.
			if (this.manager != null && this.manager is DockingManager)
			{
				if (!((DockingManager)this.manager).ProcessEvents)
					return;

				// An auto-hidden window must be brought out by the manager before activating it
				// has a visible effect.
				if (this.DockState == DockState.AutoHide)
					((DockingManager)this.manager).ActivateContent(this);
			}

			if (this.DefaultPresenter != null)
			{
				// The form is marked active in its layout list before the presenter is activated,
				// so the presenter activates with this element current.
				this.DefaultPresenter.LayoutList.ActiveElement = this;
				this.DefaultPresenter.Activate();

				if (this.DockingSite is DockSite)
				{
					((DockSite)this.DockingSite).Deactivate(this.DefaultPresenter, true);
				}
			}

			this.Focus();
			
			// Raised last, so handlers see the form already focused.
			OnActivated(new EventArgs());
		}

		/// <summary>
		/// Gets the default presenter.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ILayoutPresenter DefaultPresenter
		{
			get
			{
				if (this.DockingSite != null)
				{
					// The site is treated as a DockSite. The search looks for the layout node that
					// holds this form, and the result is null when the form is not hosted.
					BinaryNode<LayoutList> node = (this.DockingSite as DockSite).FindDockable(this, (this.DockingSite as DockSite).RootNode);
					if (node != null)
						return node.Value.LayoutPresenter;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the tool window's identifier.
		/// </summary>
		[Category("Docking")]
		public Guid ID
		{
			get
			{
				// Guid.Empty is never returned.
				if (this.guid == Guid.Empty)
					this.guid = Guid.NewGuid();
				return this.guid;
			}
			set
			{
				this.guid = value;
			}
		}

		#region IDockable Members

		/// <summary>
		/// Occurs when the IDockable is activated.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs when the IDockable is activated.")]
		[Category("Action")]
		public event EventHandler Activated
		{
			add
			{
				this.Events.AddHandler(ActivatedEventKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(ActivatedEventKey, value);
			}
		}
		/// <summary>
		/// Occurs when the IDockable is deactivated.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs when the IDockable is deactivated.")]
		[Category("Action")]
		public event EventHandler Deactivated
		{
			add
			{
				this.Events.AddHandler(DeactivatedEventKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(DeactivatedEventKey, value);
			}
		}
		/// <summary>
		/// Occurs when the IDockable is hide or closing.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs when the IDockable is hide or closing.")]
		[Category("Action")]
		public event CancelEventHandler Closing
		{
			add
			{
				this.Events.AddHandler(ClosingEventKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(ClosingEventKey, value);
			}
		}
		
		/// <summary>
		/// Occurs when the IDockable is hide or close.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs when the IDockable is hide or close.")]
		[Category("Action")]
		public new event EventHandler Closed
		{
			add
			{
				this.Events.AddHandler(ClosedEventKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(ClosedEventKey, value);
			}
		}

		/// <summary>
		/// Raises the <see cref="Telerik.WinControls.Docking.UserDockForm.Activated">Activated</see> event.
		/// </summary>
		/// <param name="e">Optional data needed. Can be null.</param>
		protected void OnActivated(EventArgs e)
		{
			// Activated fires only under a DockingManager with ProcessEvents on. With no manager,
			// or with another IDockManager, it is dropped.
			if (this.manager != null && this.manager is DockingManager)
			{
				if (!((DockingManager)this.manager).ProcessEvents)
					return;

				EventHandler handler = (EventHandler)this.Events[ActivatedEventKey];
				if (handler != null)
				{
					handler(this, e);
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="Telerik.WinControls.Docking.UserDockForm.Deactivated">Deactivated</see> event.
		/// </summary>
		/// <param name="e">Optional data needed. Can be null.</param>
		protected void OnDeactivated(EventArgs e)
		{
			// Deactivated follows the same rule as Activated.
			if (this.manager != null && this.manager is DockingManager)
			{
				if (!((DockingManager)this.manager).ProcessEvents)
					return;

				EventHandler handler = (EventHandler)this.Events[DeactivatedEventKey];
				if (handler != null)
				{
					handler(this, e);
				}
			}
		}
		
		/// <summary>
		/// Raises the <see cref="Telerik.WinControls.Docking.UserDockForm.Closing">Closing</see> event.
		/// </summary>
		/// <param name="e">Optional data needed. Can be null.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// base.OnClosing is not called, so handlers on Form's own Closing event do not run.
			// Only the Closing declared here is raised.
			CancelEventHandler handler = (CancelEventHandler)this.Events[ClosingEventKey];
			if (handler != null)
			{
				handler(this, e);
			}
		}
		
		/// <summary>
		/// Raises the <see cref="Telerik.WinControls.Docking.UserDockForm.Closed">Closed</see> event.
		/// </summary>
		/// <param name="e">Optional data needed. Can be null.</param>
		protected override void OnClosed(EventArgs e)
		{
			// base.OnClosed is not called either. Only the Closed declared here, which hides
			// Form.Closed, is raised.
			EventHandler handler = (EventHandler)this.Events[ClosedEventKey];
			if (handler != null)
			{
				handler(this, e);
			}
		}
		
		#endregion

		#region IToolWindowBehavior Members

		/// <summary>
		/// Gets or sets the down-left image used by dock tab element.
		/// </summary>
		[Description("Gets or sets the image that is displayed on a tab element.")]
		[RefreshProperties(RefreshProperties.All)]
		[Localizable(true)]
		[Category("Appearance")]
		public Image Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
				if (this.DefaultPresenter != null)
				{
					DockableTab tab = null;
					
					// Tool windows and documents keep their tabs in different presenter elements.
					if (this.DefaultPresenter is DockPresenterControl)
					{
						tab = (this.DefaultPresenter as DockPresenterControl).DockPresenterElement.GetTabByElement(this);
					}
					else if (this.DefaultPresenter is DocumentPresenterControl)
					{
						tab = (this.DefaultPresenter as DocumentPresenterControl).DocumentPresenterElement.GetTabByElement(this);
					}

					if (tab != null)
						((RadButtonItem)tab).Image = value;
				}
			}
		}

		/// <summary>
		/// Gets the tool window's tab element.
		/// </summary>
		[Browsable(false)]
		public DockableTab DockableTab
		{
			get
			{
				if (this.DefaultPresenter != null)
				{
					if (this.DefaultPresenter is DockPresenterControl)
					{
						return (this.DefaultPresenter as DockPresenterControl).DockPresenterElement.GetTabByElement(this);
					}
					else if (this.DefaultPresenter is DocumentPresenterControl)
					{
						return (this.DefaultPresenter as DocumentPresenterControl).DocumentPresenterElement.GetTabByElement(this);
					}
				}
				return null;
			}
		}
		#endregion

		#region ISupportDockingInternal Members

		/// <summary>
		/// Sets the dock manager.
		/// </summary>
		/// <param name="manager">The manager to set.</param>
		public void SetDockManager(IDockManager manager)
		{
			this.manager = manager;
		}

		/// <summary>
		/// Sets the dock window's dock site.
		/// </summary>
		/// <param name="site">The site to be set.</param>
		public void SetDockingSite(IDockingSite site)
		{
			this.site = site;
		}

		/// <summary>
		/// Sets the new window state.
		/// </summary>
		/// <param name="state"></param>
		public void SetState(DockState state)
		{
			// Only the field is set, and the manager is not called. This differs from the
			// DockState setter and cannot loop back into the manager.
			this.dockState = state;
		}

		#endregion

		#region IDraggable Members

		/// <summary>
		/// Gets or sets a tool window's drag manager.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IDragManager DragManager
		{
			get
			{
				 // No drag manager is exposed, and assigned values are discarded.
				 return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Raise Drag Start
		/// </summary>
		public virtual void OnDragBegan()
		{
		}

		/// <summary>
		/// Raise Drag Finished
		/// </summary>
		public virtual void OnDragEnded()
		{
		}

		/// <summary>
		/// Gets the draggable frame.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Drawing.Rectangle DragableFrame
		{
			get
			{
				// Returned in screen coordinates so it can be compared with mouse positions.
				return this.RectangleToScreen(this.DisplayRectangle);
			}			
		}

		#endregion


		/// <summary>
		/// Gets or sets the caption visibility.
		/// </summary>
		[Description("Gets or sets the caption visibility.")]
		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool CaptionVisible
		{
			get
			{
				return this.captionVisible;
			}
			set
			{
				this.captionVisible = value;
				// The value is always stored. It is pushed to the presenter only when a
				// DockPresenterControl hosts the form; document presenters do not receive it. The
				// same rule applies to the visibility properties below.
				if (this.DefaultPresenter != null)
				{
					if (this.DefaultPresenter is DockPresenterControl)
					{
						(this.DefaultPresenter as DockPresenterControl).DockPresenterElement.CaptionVisible = value; 
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the tab strip visibility.
		/// </summary>
		[Description("Gets or sets the tab strip visibility.")]
		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool TabStripVisible
		{
			get
			{
				return this.tabStripVisible;
			}
			set
			{
				this.tabStripVisible = value;
				if (this.DefaultPresenter != null)
				{
					if (this.DefaultPresenter is DockPresenterControl)
					{
						(this.DefaultPresenter as DockPresenterControl).DockPresenterElement.TabStripVisible = value; 
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the close button visibility.
		/// </summary>
		[Description("Gets or sets the close button visibility.")]
		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool CloseButtonVisible
		{
			get
			{
				return this.closeButtonVisible;
			}
			set
			{
				this.closeButtonVisible = value;
				if (this.DefaultPresenter != null)
				{
					if (this.DefaultPresenter is DockPresenterControl)
					{
						(this.DefaultPresenter as DockPresenterControl).DockPresenterElement.CaptionElement.CloseButtonVisible = value; 
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the hide button visibility.
		/// </summary>
		[Description("Gets or sets the hide button visibility.")]
		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool HideButtonVisible
		{
			get
			{
				return this.hideButtonVisible; 
			}
			set
			{
				this.hideButtonVisible = value; 
				if (this.DefaultPresenter != null)
				{
					if (this.DefaultPresenter is DockPresenterControl)
					{
						(this.DefaultPresenter as DockPresenterControl).DockPresenterElement.CaptionElement.HideButtonVisible = value; 
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the close button visibility.
		/// </summary>
		[Description("Gets or sets the close button visibility.")]
		[Category("ToolWindow")]
		[DefaultValue(true)]
		public bool DropDownButtonVisible
		{
			get
			{
				return this.dropDownButtonVisible; 
			}
			set
			{
				this.dropDownButtonVisible = value; 
				if (this.DefaultPresenter != null)
				{
					if (this.DefaultPresenter is DockPresenterControl)
					{
						(this.DefaultPresenter as DockPresenterControl).DockPresenterElement.CaptionElement.DropDownButtonVisible = value; 
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum size of the dock control when AutoHide = true.
		/// </summary>
		[Category("ToolWindow")]
		[DefaultValue(25)]
		public int MinSize
		{
			get
			{
				return this.minSize;
			}
			set
			{
				// The value is stored without range checks.
				this.minSize = value;
			}
		}

		#region IToolWindowLayoutController Members

		/// <summary>
		/// Raises the activated event.
		/// </summary>
		public void RaiseActivated(object sender, EventArgs e)
		{
			this.OnActivated(e);
		}

		/// <summary>
		/// Raises the <see cref="Telerik.WinControls.Docking.UserDockForm.Deactivated">Deactivated</see> event.
		/// </summary>
		public void RaiseDeactivated(object sender, EventArgs e)
		{
			this.OnDeactivated(e);
		}

		/// <summary>
		/// Raises the <see cref="Telerik.WinControls.Docking.UserDockForm.Closing">Closing</see> event.
		/// </summary>
		public bool RaiseClosing(object sender, CancelEventArgs e)
		{
			this.OnClosing(e);
			// Returns true when a handler cancelled the close.
			return e.Cancel;
		}

		/// <summary>
		/// Raises the <see cref="Telerik.WinControls.Docking.UserDockForm.Closed">Closed</see> event.
		/// </summary>
		public void RaiseClosed(object sender, EventArgs e)
		{
			this.OnClosed(e);
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required by the designer.
		/// </summary>
		System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// UserDockForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(398, 385);
			this.Name = "UserDockForm";
			this.Text = "UserDockForm";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
