/*
 * Provides a UserControl base for content that takes part in the docking framework as a tool
 * window. Most properties store a local value and, when the control can be found in its docking
 * site, push that value into the presenter that shows it. DefaultPresenter finds that presenter by
 * searching the DockSite's tree for the LayoutList holding this control. Showing, docking and
 * state changes are handed to the dock manager set through SetDockManager, and do nothing while
 * none is set. Activation, deactivation and closing are exposed as events kept in the control's
 * Events list, with the activation events gated on the manager's ProcessEvents flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Telerik.WinControls.Docking
{	
	/// <summary>
	/// This class inherits from UserControl and allows creation of user controls which can
	/// be used for docking with the docking framework.
	/// </summary>
	[ToolboxItem(false)]
    public class UserDockControl : UserControl, IDockable, ISupportDockingInternal, IDraggable, IToolWindowLayoutController, ILayoutController
	{		
        #region Variables & Control

        /// <summary>
        /// Default dock size applied by the constructor; it replaces the 187 by 301 dock size
        /// recorded while InitializeComponent sets Size.
        /// </summary>
        private const int DEFAULT_WIDHT = 100;
        private const int DEFAULT_HEIGHT = 200;

        /// <summary>
        /// A fresh identity per instance; ID regenerates it if it is ever set to Guid.Empty.
        /// </summary>
        private Guid guid = Guid.NewGuid();
        private string text = "DockPanel";
        private string description;
        private int minSize = 25;
        /// <summary>
        /// Local copies of the presenter flags; they keep their value while the control has no
        /// presenter, and the setters apply them when one exists.
        /// </summary>
        private bool captionVisible = true;
        private bool tabStripVisible = true;
        private bool closeButtonVisible = true;
        private bool hideButtonVisible = true;
        private bool dropDownButtonVisible = true;
        /// <summary>
        /// Starts at the enum's default value; SetState writes it without any manager call, while
        /// the DockState setter may also move the control.
        /// </summary>
        private DockState dockState;

        private System.ComponentModel.IContainer components = null;
		
        public UserDockControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // InitializeComponent sets Size to 187 by 301, which through the hiding Size property
            // also sets dockSize to 187 by 301; this line then overwrites dockSize with 100 by
            // 200, while the control itself stays 187 by 301.
            this.dockSize = new Size(DEFAULT_WIDHT, DEFAULT_HEIGHT);
            // Float size starts at 150 by 300 and is later taken from the floating container in
            // OnSizeChanged.
            this.floatSize = new Size(150, 300);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // While the control is visible inside a floating container, the container's size
            // becomes the preferred float size, so the last floating size is kept; the cast
            // requires such a site to be a DockSite.
            if (this.DockingSite != null && this.DockingSite.DockingSiteType == DockingSiteType.FloatingContainerSite && this.Visible)
            {
                this.PreferredFloatSize = ((DockSite)this.DockingSite).Size;
            }
        }

        internal void RecreateStyles()
        {
            // Turns on double-buffered painting that redraws the whole control on every resize.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

		#endregion		

		#region Implement IDockable      
        public void Show()
        {
            // Without a manager nothing happens, not even base.Show, so the control's visibility
            // is left unchanged.
            if (this.DockManager == null) return;
            this.DockManager.Show(this);
            // The manager places the control first; base.Show then makes the control itself
            // visible.
            base.Show();
        }

        /// <summary>
        /// Hides Control.Size: the setter records the value as the preferred dock size, which also
        /// reaches the presenter's layout list, before resizing; code holding a plain Control
        /// reference calls the base property and skips this.
        /// </summary>
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                this.PreferredDockSize = value;
                base.Size = this.PreferredDockSize;
            }
        }

		/// <summary>
		/// Docks this control relative to another dockable window at the given position; ignored
		/// without a manager.
		/// </summary>
		public void DockTo(IDockable window, DockPosition dockPosition) 
		{			
			if(manager==null)
				return;
			manager.SetDock(this,window,dockPosition);
		}		

		/// <summary>
		/// Gets or sets the current DockState for the IDockable window.            
		/// </summary>
		[Category("Docking")]
		public DockState DockState
		{
			get 
			{
				return dockState;
			}
			set 
			{
				// Setting the same state does nothing; Floating is silently refused at design
				// time.
				if(this.dockState==value||(this.DesignMode&&value==DockState.Floating))
					return;	
				// Leaving Hidden or AutoHide for Docked or Default only calls Show; the field is
				// not assigned in this branch.
				if((dockState == DockState.Hidden || dockState == DockState.AutoHide)&&(value == DockState.Docked || value == DockState.Default))
					this.Show();
				else if(dockState == DockState.Docked&&(value == DockState.Hidden || value == DockState.AutoHide))
				{					
                    // Hides with AutoHide when that is the target, otherwise plainly; the field
                    // again keeps its old value here.
                    if (this.DockManager != null) this.DockManager.Hide(this, value == DockState.AutoHide);
				}
				else if(dockState == DockState.TabbedDocument&&value==DockState.AutoHide)
				{
					// These two transitions throw at design time and are ignored at run time.
					if(this.DesignMode)
						throw new NotSupportedException("This is not valid state for tabbed document container. Please first change state " +
                            "to Docked and then to AutoHide.");                    
				}
				else if(dockState == DockState.AutoHide&&value==DockState.TabbedDocument)
				{
					if(this.DesignMode)
                        throw new NotSupportedException("This is not valid state for UserDockControl. Please first change state to Docked and then to TabbedDocument.");
				}
				
				else
				{				
					// Stored first so the manager sees the new state; the four states ending in
					// Alike are only recorded.
					this.dockState = value;
					if(manager!=null)
					{						
						switch(dockState)
						{							
							case DockState.FloatingDockableAlike:
								break;
							case DockState.FloatingDocumentAlike:
								break;
							case DockState.DockedDocumentAlike:
								break;
							case DockState.FloatingDockableDocumentAlike:
								break;
							// Floating cannot reach this case at design time, because the guard
							// above returns first.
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
                                // TabbedDocument puts the control into the primary site's document
                                // area.
                                this.DockManager.PrimarySite.SetDocument(this);
								break;
							case DockState.Default://if it is default we will get it dock position and set it on this dock position
                                this.DockManager.SetDock(this, this.DockPosition);
								break;
						}						
					}
				}
			}
		}
        /// <summary>
        /// Gets the DockType for the IDockable window.
        /// </summary>
        [Browsable(false)]
        public DockType DockType
        {
			get
			{
				return DockType.ToolWindow;
			}
		}

		/// <summary>
		/// Plain storage: setting it does not move the control; the Docked and Default cases read
		/// it when they ask the manager to dock.
		/// </summary>
		private DockPosition dockPos;
		/// <summary>
		/// Gets or sets the current DockPosition for the IDockable window.
		/// </summary>
		[Browsable(false)]
        [ReadOnly(true)]
		public DockPosition DockPosition
		{
			get
			{
				return dockPos;
			}
			set
			{
				this.dockPos = value;
			}
		}

		/// <summary>
		/// Gets the Preffered size of the window when it is part of a DockableContainer.
		/// </summary>
		private Size dockSize;
        [Browsable(false)]
		public Size PreferredDockSize
		{
			get
			{
				return this.dockSize;
			}
			set
			{
				// Also updates the layout list of the current presenter, if the control is found
				// in its site.
				this.dockSize = value;
                if (this.DefaultPresenter != null)
                {
                    this.DefaultPresenter.LayoutList.PreferredDockSize = this.dockSize;
                }
			}
		}

        /// <summary>
		/// Gets the Preffered size of the window when it is floating.
		/// </summary>
		private Size floatSize;
        [Browsable(false)]
		public Size PreferredFloatSize 
		{
			get
			{
				return this.floatSize;
			}
			set
			{
                // Stored only; OnSizeChanged refreshes it while the control floats.
                this.floatSize = value;
			}
		}

		/// <summary>
		/// Returns the created DockManager instance.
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
        /// Dock manager used by Show, DockTo, the DockState setter, Activate and the activation
        /// events; it can only be changed through SetDockManager.
        /// </summary>
        private IDockManager manager;
		public void SetDockManager(IDockManager manager)
		{
			this.manager = manager;
		}

		/// <summary>
		/// Returns the DockingContainer on which the current IDockable window is docked.
		/// </summary>
		private IDockingSite site;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDockingSite DockingSite
		{
			get
			{
				return this.site;
			}
		}
		/// <summary>
		/// Sets the site with no other effect; DefaultPresenter and OnSizeChanged read it.
		/// </summary>
		public void SetDockingSite(IDockingSite site)
		{
			this.site = site;
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // With a DockPresenterControl both the caption bar and the tab get the text; with
                // a DocumentPresenterControl only the tab does.
                this.text = value;
                if (this.DefaultPresenter != null)
                {
                    if (this.DefaultPresenter is DockPresenterControl)
                    {
                        ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.CaptionElement.Text = this.text;
                        // GetTabByElement gives null when this control has no tab in the strip,
                        // and the tab update is then skipped.
                        DockableTab tab = ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.GetTabByElement(this);
                        if (tab != null)
                        {
                            tab.Text = this.text;
                            ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.TabStripElement.PerformLayoutCore(tab);
                        }
                    }
                    else if (this.DefaultPresenter is DocumentPresenterControl)
                    {
                        DockableTab tab = ((DocumentPresenterControl)this.DefaultPresenter).DocumentPresenterElement.GetTabByElement(this);
                        if (tab != null)
                        {
                            tab.Text = this.text;
                            ((DocumentPresenterControl)this.DefaultPresenter).DocumentPresenterElement.TabStripElement.PerformLayoutCore(tab);
                        }
                    }
                }
            }
        }

        public void Activate()
        {
            // With a DockingManager whose ProcessEvents is false, the method returns before
            // touching the presenter, focus or the Activated event.
            if (this.manager != null && this.manager is DockingManager)
            {
                if (!((DockingManager)this.manager).ProcessEvents)
                    return;
                // An auto-hidden control is first brought out through the manager.
                if (this.DockState == DockState.AutoHide)
                    ((DockingManager)this.manager).ActivateContent(this);
            }
            if (this.DefaultPresenter != null)
            { 
                // Marks this control as the active element of its layout list before the presenter
                // itself is activated.
                this.DefaultPresenter.LayoutList.ActiveElement = this;
                this.DefaultPresenter.Activate();

                if (this.DockingSite is DockSite)
                {
                    ((DockSite)this.DockingSite).Deactivate(this.DefaultPresenter, true);
                }
            }
            // Focus and the Activated event follow whenever the ProcessEvents check is passed,
            // even when no presenter was found.
            this.Focus();
            this.OnActivated(new EventArgs());
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILayoutPresenter DefaultPresenter
        {
            get
            {
                if (this.DockingSite != null)
                {
                    // Searches the site's tree from its root for the node holding this control;
                    // the result is null when there is no site or no such node, and the cast
                    // requires the site to be a DockSite.
                    BinaryNode<LayoutList> node = ((DockSite)this.DockingSite).FindDockable(this, ((DockSite)this.DockingSite).RootNode);
                    if (node != null)
                    {
                        return node.Value.LayoutPresenter;
                    }                    
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets an ID of the docking object.
        /// </summary>
        [Category("Docking")]
        public Guid ID
        {
            get
            {
                // An empty ID is replaced by a new Guid when read, so the getter never returns
                // Guid.Empty.
                if (this.guid == Guid.Empty)
                {
                    this.guid = Guid.NewGuid();
                }
                return this.guid;
            }
            set
            {
                this.guid = value;
            }
        }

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

        private Image image;
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Gets or sets the image that is displayed on a tab element.")]
        [Localizable(true)]
        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                // The image goes to the tab in either presenter kind; with no presenter or no tab
                // only the field changes.
                if (this.DefaultPresenter != null)
                {
                    DockableTab tab = null;
                    if (this.DefaultPresenter is DockPresenterControl)
                    {
                        tab = ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.GetTabByElement(this);
                    }
                    else if (this.DefaultPresenter is DocumentPresenterControl)
                    {
                        tab = ((DocumentPresenterControl)this.DefaultPresenter).DocumentPresenterElement.GetTabByElement(this);
                    }
                    if (tab != null)
                    {
                        tab.Image = value;                       
                    }
                }
            }
        }

        [Browsable(false)]
        public DockableTab DockableTab
        {
            get
            {
                // Looks up the tab in whichever presenter kind shows the control; null for any
                // other presenter or when there is none.
                if (this.DefaultPresenter != null)
                {
                    if (this.DefaultPresenter is DockPresenterControl)
                    {
                        return ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.GetTabByElement(this);
                    }
                    else if (this.DefaultPresenter is DocumentPresenterControl)
                    {
                        return ((DocumentPresenterControl)this.DefaultPresenter).DocumentPresenterElement.GetTabByElement(this);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Sets the state field directly, bypassing the transition rules and the manager calls of
        /// the DockState setter.
        /// </summary>
        public void SetState(DockState state)
        {
            this.dockState = state;
        }

        	
		#endregion        

        #region IDraggable Members
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDragManager DragManager
        {
            // Always null; the setter discards the value.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The drag hooks do nothing here; derived classes may override them.
        /// </summary>
        public virtual void OnDragBegan()
        {
        }

        public virtual void OnDragEnded()
        {

        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle DragableFrame
        {
            get
            {
                // The display rectangle of the control, converted to screen coordinates.
                return this.RectangleToScreen(this.DisplayRectangle);
            }
        }        
        #endregion

        #region Events
        /// <summary>
        /// Keys for the control's Events list; each event adds and removes handlers under its own
        /// key.
        /// </summary>
        private static readonly object ActivatedEventKey = new object();
        [Browsable(true)]
        [Category("Action")]
        [Description("Occurs when the IDockable is activated.")]
        public event EventHandler Activated
        {
            add
            {
                this.Events.AddHandler(UserDockControl.ActivatedEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(UserDockControl.ActivatedEventKey, value);
            }
        }

        private static readonly object DeactivatedEventKey = new object();
        [Description("Occurs when the IDockable is deactivated.")]
        [Browsable(true)]
        [Category("Action")]
        public event EventHandler Deactivated
        {
            add
            {
                this.Events.AddHandler(UserDockControl.DeactivatedEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(UserDockControl.DeactivatedEventKey, value);
            }
        }

        private static readonly object ClosingEventKey = new object();
        [Category("Action")]
        [Browsable(true)]
        [Description("Occurs when the IDockable is hide or closing.")]
        public event CancelEventHandler Closing
        {
            add
            {
                this.Events.AddHandler(UserDockControl.ClosingEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(UserDockControl.ClosingEventKey, value);
            }
        }

        private static readonly object ClosedEventKey = new object();
        [Browsable(true)]
        [Description("Occurs when the IDockable is hide or close.")]
        [Category("Action")]
        public event EventHandler Closed
        {
            add
            {
                this.Events.AddHandler(UserDockControl.ClosedEventKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(UserDockControl.ClosedEventKey, value);
            }
        }

        protected void OnActivated(EventArgs e)
        {
            // Raised only when the manager is a DockingManager with ProcessEvents true; with no
            // manager or a different manager type, the handlers are not called.
            if (this.manager != null && this.manager is DockingManager)
            {
                if (!((DockingManager)this.manager).ProcessEvents)
                    return;
                EventHandler handler = (EventHandler)this.Events[UserDockControl.ActivatedEventKey];
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        protected void OnDeactivated(EventArgs e)
        {
            if (this.manager != null && this.manager is DockingManager)
            {
                if (!((DockingManager)this.manager).ProcessEvents)
                    return;
                EventHandler handler = (EventHandler)this.Events[UserDockControl.DeactivatedEventKey];
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        protected void OnClosing(CancelEventArgs e)
        {
            // Unlike the activation events, the closing events are raised whatever the manager is,
            // and handlers may set Cancel.
            CancelEventHandler handler = (CancelEventHandler)this.Events[UserDockControl.ClosingEventKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnClosed(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[UserDockControl.ClosedEventKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region ToolWindow

        [Category("ToolWindow")]
        [Description("Gets or sets the caption visibility.")]			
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
                // The caption, tab strip and button flags reach only a DockPresenterControl; in a
                // document presenter they are stored but not applied.
                if (this.DefaultPresenter != null)
			    {
				    if(this.DefaultPresenter is DockPresenterControl)
				    {
                        ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.CaptionVisible = value;
				    }
			    }
            }
        }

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
                        ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.TabStripVisible = value;
                    }
                }
            }
        }

        [Category("ToolWindow")]
        [DefaultValue(true)]
        [Description("Gets or sets the close button visibility.")]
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
                        ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.CaptionElement.CloseButtonVisible = value;
                    }
                }
            }
        }

        [Category("ToolWindow")]
        [Description("Gets or sets the hide button visibility.")]			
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
                        ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.CaptionElement.HideButtonVisible = value;
                    }
                }
            }
        }

        [DefaultValue(true)]
        [Category("ToolWindow")]
        [Description("Gets or sets the close button visibility.")]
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
                        ((DockPresenterControl)this.DefaultPresenter).DockPresenterElement.CaptionElement.DropDownButtonVisible = value;
                    }
                }
            }
        }

        [DefaultValue(25)]
        [Category("ToolWindow")]
        public int MinSize
        {
            get
            {
                return this.minSize;
            }
            set
            {
                // Stored only; nothing in this class reads it.
                this.minSize = value;
            }
        }

        public void RaiseActivated(object sender, EventArgs e)
        {
            // The sender argument is ignored; the control always raises its events with itself as
            // the sender.
            this.OnActivated(e);
        }

        public void RaiseDeactivated(object sender, EventArgs e)
        {
            this.OnDeactivated(e);
        }

        public bool RaiseClosing(object sender, CancelEventArgs e)
        {
            // Runs the Closing handlers and returns whether any of them set Cancel, so the caller
            // can decide whether to go on closing.
            this.OnClosing(e);
            return e.Cancel;
        }

        public void RaiseClosed(object sender, EventArgs e)
        {
            this.OnClosed(e);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer container, if present, is disposed only on an explicit Dispose, before
			// the base control cleans up.
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UserDockControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "UserDockControl";
			this.Size = new System.Drawing.Size(187, 301);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
