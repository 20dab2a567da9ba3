using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Telerik.WinControls.Docking.Design;
using System.Drawing.Design;
using Telerik.WinControls.Docking;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using Telerik.WinControls.Docking.Assistance;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Xml.Schema;
namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// Provides a docking manager functionality for your Forms.
    /// </summary>
    ///<remarks>
    ///	This class is required to manage the window docking functionality.
    ///	If you don't instanciate this class, there wont be any docking functionality
    ///	available for your form.
    ///</remarks>
	[Designer(typeof(DockingManagerDesigner))]
    [ToolboxItem(true)]
	public class DockingManager : AutoHideContainer, ISupportInitialize, IDockManager
	{
        bool isInitialized = false;

        private bool allowDocking = true;
        private bool allowFloating = true;
        private bool allowHiding = true;
        private bool allowDrag = true;
        private bool quickNavigatorDialog = true;
        private bool enableDockingGuides = true;
        private bool fixedSplitters = false;
        private const int DEFAULT_PANEL_SIZE = 200;
        private const int PROCESS_EVENTS = 1;
        private string themeName = "";

        internal static Size dockPositionMargin = new Size(16, 16);

        List<IDockingSite> dockingSites = new List<IDockingSite>(2);
        protected List<IDockable> managedDockables = new List<IDockable>(4);

        private bool autoDetectMdiChildForms;
        private ContextMenuLocalizationSettings contextMenuSettings = new ContextMenuLocalizationSettings();
        private QuickAccessManager accessManager;
        private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
        internal bool LoadFromDesigner = false;
        private bool tdiContextMenuVisible = true;
        private bool tdiActiveMenuVisible = true;
        private bool tdiCloseButtonVisible = true;
        private bool tdiContainerVisible = false;
        private double dragDockOpacity = 0.5;
        
		public DockingManager()		
		{
            dragManager = new DragDockManager(this); 

            dockPositionMargin = new System.Drawing.Size(16,16);

            accessManager = new QuickAccessManager(this);
            Application.AddMessageFilter(accessManager);
            

            DockingSite.DockingManager = this;
            dockingSites.Add(DockingSite);

            SetStyle(ControlStyles.UserPaint |  ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer, true);
            
        }

		internal bool IsInitialized
		{
			get { return isInitialized; }
			set	{ isInitialized = value;	}
		}
		
		private BitVector32 engineState = new BitVector32(PROCESS_EVENTS);
		
		internal bool ProcessEvents
		{
			get {return (bool)engineState[PROCESS_EVENTS];}
			set 
			{
				engineState[PROCESS_EVENTS] = value;
			}
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(300, 300);
            }
        }

        internal System.Windows.Forms.ToolTip ToolTip
        {
            get
            {
                return toolTip;
            }
        }

        internal void OnStateChanged(object sender, DockingChangedEventArgs e)
        {
            OnDockingStateChanged(sender, e);
        }

        internal bool OnStateChanging(object sender, DockingChangingEventArgs e)
        {
            OnDockingStateChanging(sender, e);
            return !e.Cancel;
        }

        internal virtual void SetDock(BinaryNode<LayoutList> node, IDockable host, DockPosition position)
        {
            DockingSite.SetDock(node, host, position);
        }

        internal virtual void CallDockingStateChanged(object sender, DockingChangedEventArgs e)
        {
            switch (e.DockState)
            {
                case DockState.Floating:
                    if (!allowFloating)
                        return;
                    break;
                case DockState.Docked:
                    if (!allowDocking)
                        return;
                    break;
                case DockState.AutoHide:
                    if (!allowHiding)
                        return;
                    break;
                case DockState.Hidden:
                    if (!allowHiding)
                        return;
                    break;
            }

            LayoutList layoutList = sender as LayoutList;
            IDockable dockable = null;
            if (layoutList != null)
            {
                dockable = layoutList.ActiveElement;
            }
            else
            {
                dockable = sender as IDockable;
            }

            if (dockable == null)
            {
                return;
            }

            DockingChangingEventArgs changingArgs = new DockingChangingEventArgs(e.DockState, dockable.DockState, dockable);
            OnDockingStateChanging(this, changingArgs);
            if (changingArgs.Cancel)
            {
                return;
            }

            if ((dockable.DockState == DockState.Hidden || dockable.DockState == DockState.AutoHide) &&
                e.DockState == DockState.Docked)
            {
                DockingSite.Show(dockable);
                return;
            }

            if (dockable.DockState == DockState.Docked && e.DockState == DockState.Docked)
            {
                return;
            }

            if (dockable.DockState == DockState.TabbedDocument && e.DockState == DockState.AutoHide)
            {
                return;
            }

            if (dockable.DockState == DockState.Docked &&
                (e.DockState == DockState.Hidden || e.DockState == DockState.AutoHide))
            {
                if (e.DockState == DockState.Hidden)
                    DockingSite.Hide(dockable);
                else
                    DockingSite.Hide(dockable, true);
                return;
            }

            this.SuspendLayout();
            switch (e.DockState)
            {
                case DockState.Floating:
                    DockingSite.Float(dockable, new Rectangle(Control.MousePosition, dockable.PreferredFloatSize));
                    break;
                case DockState.Docked:
                    DockingSite.SetDock(dockable, dockable.DockPosition);
                    break;
                case DockState.TabbedDocument:
                    DockingSite.SetDocument(dockable);
                    break;
                case DockState.AutoHide:
                    DockingSite.Hide(dockable, true);
                    break;
                case DockState.Hidden:
                    DockingSite.Hide(dockable);
                    break;
            }
            this.ResumeLayout();
            OnDockingStateChanged(this, e);
        }

        internal bool RaiseDockingStateChanging(object sender, DockingChangingEventArgs e)
        {
            OnDockingStateChanging(this, e);
            if (e.Cancel)
                return false;
            return true;
        }

        internal void RaiseDockingStateChanged(object sender, DockingChangedEventArgs e)
        {
            OnDockingStateChanged(this, e);
        }

        #region Saving/Loading Events

        private void OnLayoutSaved()
        {
            if (LayoutSaved != null)
                LayoutSaved(this, EventArgs.Empty);
        }
        private void OnLayoutLoaded()
        {
            if (LayoutLoaded != null)
                LayoutLoaded(this, EventArgs.Empty);
        }

        #endregion

		protected override void Dispose(bool disposing)
		{
            this.dragManager.Dispose();
            if (disposing == true)
            {
                Application.RemoveMessageFilter(this.accessManager);
                this.accessManager.Dispose();
            }

            DockSite currentDSite;
            Control control;
            Form ownerForm;

            while (dockingSites.Count > 1
                && !DesignMode)
            {
                currentDSite = dockingSites[1] as DockSite;
                
                control = currentDSite as Control;
                if (control != null && 
                    control != PrimarySite)
                {
                    ownerForm = control.FindForm();

                    if (ownerForm != null)
                    {
                        ownerForm.Close();
                    }
                }

                currentDSite.Dispose();

                if (dockingSites.Count > 1)
                    dockingSites.RemoveAt(1);
            }

            DockSite primarySite = PrimarySite as DockSite;
            if (primarySite != null)
            {
                if (!primarySite.IsDisposed
                    && !primarySite.Disposing)
                {
                    primarySite.Dispose();
                }
            }

            base.Dispose(disposing);
		}

        private Form subscribedParentForm = null;

        protected override void OnParentChanged(EventArgs e)
        {
            if (this.subscribedParentForm != null)
            {
                this.subscribedParentForm.FormClosed -= new FormClosedEventHandler(this.ParentFormClosed);
            }
            base.OnParentChanged(e);

            this.subscribedParentForm = ParentForm;
            if (this.subscribedParentForm != null)
            {
                this.subscribedParentForm.FormClosed += new FormClosedEventHandler(this.ParentFormClosed);
            }
        }

        private void ParentFormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.ParentForm != null)
            {
                this.ParentForm.FormClosed -= new FormClosedEventHandler(this.ParentFormClosed);
            }

            Application.RemoveMessageFilter(this.accessManager);
        }


		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			SetAutoHideBackColor(BackColor);
		}

#if !CF
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
            return;
		}
#endif

        private IDragManager dragManager = null;

        internal IDragManager DragDockManager
        {
            get
            {
                return this.DragManager;
            }
        }


        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
            this.IsInitialized = true;
            
            if (!string.IsNullOrEmpty(this.layoutTree))
			{
				SetTreeXml(this.layoutTree);
			}
            
            this.tdiContainerVisible = this.DockingSite.TdiContainerVisible;

            

            if (this.AutoDetectMdiChildForms && this.mdiController != null)
            {
                this.mdiController.EndInit(); 
            }        
        }
        		
		#region Public Methods

        #region Dock related methods

        /// <summary>
        /// Sets the specified dockable window to the specified dock position.
        /// </summary>
        /// <param name="dockable">Represents the window that is a docked into the dock site</param>
        /// <param name="dockPosition">Specifies the position of the window</param>
        public void SetDock(IDockable dockable, DockPosition dockPosition)
        {
            if (!this.AllowDocking)
            {
                return;
            }

            if (dockable.DockingSite != null && dockable.DockingSite != this.DockingSite)
            {
                (dockable.DockingSite as DockSite).Remove(dockable, false);				
            }

			this.DockingSite.SetDock(dockable, dockPosition);           
        }

        public void SetDock(IDockable dockable, IDockable host, DockPosition dockPosition)
        {
            if (!this.AllowDocking)
            {
                return;
            }

            if (dockable.DockingSite != null && dockable.DockingSite != this.DockingSite)
            {
                (dockable.DockingSite as DockSite).Remove(dockable, false);				
            }

            this.DockingSite.SetDock(dockable, host, dockPosition);
        }

        public void SetDock(IDockable dockable, IDockingSite site, DockPosition dockPosition)
        {
            if (!this.AllowDocking)
            {
                return;
            }

            if (dockable.DockingSite != null && dockable.DockingSite != site)
            {
                (dockable.DockingSite as DockSite).Remove(dockable, false);
            }

            site.SetDock(dockable, dockPosition);
        }

        public void SetDock(IDockable dockable, IDockingSite site, IDockable host, DockPosition dockPosition)
        {
            if (!this.AllowDocking)
            {
                return;
            }

            if (dockable.DockingSite != null && dockable.DockingSite != site)
            {
                (dockable.DockingSite as DockSite).Remove(dockable, false);
            }

            site.SetDock(dockable, host, dockPosition);
        }

        public void Float(IDockable dockable)
        {
            if (!this.AllowFloating)
            {
                return;
            }

			if (dockable.DockingSite != null)
			{
				(dockable.DockingSite as DockSite).Float(dockable);
			}
		}
		
		public void Float(IDockable dockable, Point position, Size size)
        {
            if (!this.AllowFloating)
            {
                return;
            }

			if (dockable.DockingSite != null)
			{
				(dockable.DockingSite as DockSite).Float(dockable, position, size);
			}
		}

        public void Float(IDockable dockable, Rectangle screenBounds)
        {
            if (!this.AllowFloating)
            {
                return;
            }

            if (dockable.DockingSite != null)
            {
                (dockable.DockingSite as DockSite).Float(dockable, screenBounds);
            }
        }

        public void Show(IDockable dockable)
        {
            if (dockable.DockingSite != null)
            {
                dockable.DockingSite.Show(dockable);
            }
        }

        public void Hide(IDockable dockable)
        {
            if (!this.AllowHiding)
            {
                return;
            }

            if (dockable.DockingSite != null)
            {
                dockable.DockingSite.Hide(dockable);
            }
        }

        public void Hide(IDockable dockable, bool autoHide)
        {
            if (!this.AllowHiding)
            {
                return;
            }

            if (dockable.DockingSite != null)
            {
                dockable.DockingSite.Hide(dockable, autoHide);
            }
        }

		public void Remove(IDockable dockable)
        {
            if (dockable.DockingSite != null)
            {
                dockable.DockingSite.Remove(dockable);
            }
		}


        internal IDockingSite CreateFloatingSite(Size size)
        {
            FloatContainer floatingContainer = new FloatContainer(this);
            floatingContainer.CreateControl();
            base.FindForm().AddOwnedForm(floatingContainer);

            floatingContainer.ClientSize = size;
            Rectangle rc = SystemInformation.WorkingArea;
            Point screenCenter = new Point(rc.Width / 2, rc.Height / 2);

            DockSite lastDockSite;
            Control lastDockSiteControl; 
            Form parentForm;

            if (dockingSites.Count > 0)
            {
                lastDockSite = dockingSites[dockingSites.Count - 1] as DockSite;
                lastDockSiteControl = lastDockSite;
                if (lastDockSiteControl != null &&
                    lastDockSiteControl != this.PrimarySite)
                {
                    parentForm = lastDockSiteControl.FindForm();

                    if (parentForm != null)
                    {
                        screenCenter = new Point(parentForm.Location.X + 20, parentForm.Location.Y + 20);
                    }
                }
            }

            floatingContainer.SetDesktopLocation(screenCenter.X, screenCenter.Y);
            floatingContainer.Visible = true;
            floatingContainer.Activate();
            DockingSites.Add(floatingContainer.DockingSite);
            return floatingContainer.DockingSite; 
        }

        public virtual IDockingSite CreateFloatingSite()
        {
            Rectangle rc = SystemInformation.WorkingArea;
            Point screenCenter = new Point(rc.Width / 2, rc.Height / 2);

            return this.CreateFloatingSite(null, screenCenter, FloatContainer.StartupSize);
        }

        public virtual IDockingSite CreateFloatingSite(IDockable dockable, Rectangle screenBounds)
        {
            return this.CreateFloatingSite(dockable, screenBounds.Location, screenBounds.Size);
        }

        public virtual IDockingSite CreateFloatingSite(IDockable dockable, Point position, Size size)
        {
            FloatContainer floatingContainer = new FloatContainer(this);
            floatingContainer.CreateControl();
            base.FindForm().AddOwnedForm(floatingContainer);


            DockingSites.Add(floatingContainer.DockingSite);
			if (size != Size.Empty)
			{
            	floatingContainer.ClientSize = size;
			}
			else
			{
				if (dockable is LayoutList)
				{
					floatingContainer.ClientSize = (dockable as LayoutList).Bounds.Size;
				} 
				else if (dockable != null && !dockable.PreferredFloatSize.IsEmpty)
				{
					floatingContainer.ClientSize = dockable.PreferredFloatSize;
				} 
				else if (dockable is Control)
				{
					floatingContainer.ClientSize = (dockable as Control).Size;
				}
				else
				{
					floatingContainer.ClientSize = FloatContainer.StartupSize;
				}
			}

            floatingContainer.SetDesktopLocation(position.X, position.Y);
            floatingContainer.Visible = true;
            floatingContainer.Activate();            
            return floatingContainer.DockingSite;
        }


        public virtual bool DisposeFloatingSite(IDockingSite site)
        {
            if (DockingSites.Contains(site))
            {
                DockingSites.Remove(site);

                Control control = site as Control;
                if (control != null)
                {
                    Form parentForm = control.FindForm();
					if (parentForm != null)
					{
                    	parentForm.Close();
					}
                }
                return true;
            }

            return false;
        }


        #endregion
        #endregion

        #region Events											        
        
        #region Dock State related events

        static readonly object DockingStateChangedEventKey = 
        new object();

        public event DockingChangedEventHandler DockingStateChanged
        {
            add
            {
                Events.AddHandler(
                DockingStateChangedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(
                DockingStateChangedEventKey, value);
            }
        }

        protected virtual void OnDockingStateChanged(object sender, DockingChangedEventArgs e)
        {
            DockingChangedEventHandler handler = (DockingChangedEventHandler)Events[DockingStateChangedEventKey];
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        static readonly object DockingStateChangingEventKey =
        new object();

        public event DockingChangingEventHandler DockingStateChanging
        {
            add
            {
                Events.AddHandler(
                DockingStateChangingEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(
                DockingStateChangingEventKey, value);
            }
        }



        protected virtual void OnDockingStateChanging(object sender, DockingChangingEventArgs e)
        {
            DockingChangingEventHandler handler = (DockingChangingEventHandler)Events[DockingStateChangingEventKey];
            if (handler != null)
            {
               handler(sender, e);
            }
        }

        #endregion
        #region Tab changed related events
        
        static readonly object DockTabChangedEventKey =
        new object();

        public event DockTabChangedEventHandler DockTabChanged
        {
            add
            {
                Events.AddHandler(
                DockTabChangedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(
                DockTabChangedEventKey, value);
            }            
        }

        static readonly object DockTabChangingEventKey =
        new object();
       
        public event DockTabChangingEventHandler DockTabChanging
        {
            add
            {
                Events.AddHandler(
                DockTabChangingEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(
                DockTabChangingEventKey, value);
            }
        }

       
        
        protected virtual void OnDockTabChanged(object sender, DockTabChangedEventArgs e)
        {
            DockTabChangedEventHandler handler = (DockTabChangedEventHandler)Events[DockTabChangedEventKey];
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        internal void RaiseDockTabChanged(DockTabChangedEventArgs e)
        {
            if (this.ProcessEvents)
                OnDockTabChanged(this, e);
        }

        protected virtual void OnDockTabChanging(object sender, DockTabChangingEventArgs e)
        {
            DockTabChangingEventHandler handler = (DockTabChangingEventHandler)Events[DockTabChangingEventKey];
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        internal void RaiseDockTabChanging(DockTabChangingEventArgs e)
        {
            if (this.ProcessEvents)
                OnDockTabChanging(this, e);
        }
        
        #endregion

        #endregion
        
        #region Public Properties

        #region Dock Related Properties

        [Browsable(false)]
        public virtual List<IDockingSite> DockingSites
        {
            get { return dockingSites; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDockingSite PrimarySite
        {
            get { return DockingSite; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public IDragManager DragManager
        {
            get { return dragManager; }
            set 
            {
                if (value != null)
                {
                    this.dragManager = value;
                }
            }
        }
                
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Indicates whether docking hints are provided for easy docking.")]
        [Category("Behavior")]
        public bool EnableDockingGuides
        {
            get { return enableDockingGuides; }
            set
            {
                enableDockingGuides = value;
            }
        }
             
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Indicates whether docked IDockables can become floating.")]
        [Category("Behavior")]
        public bool AllowFloating
        {
            get { return allowFloating; }
            set
            {
                allowFloating = value;
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates whether IDockables can be hidden by displaying or removing the hide glyph and the \"Hide\" option from the context menu.")]
        [Browsable(true)]
        public bool AllowHiding
        {
            get { return allowHiding; }
            set
            {
                allowHiding = value;
            }
        }
        
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates whether floating IDockables can become docked, as well as preventing currently docked IDockables from being docked in another location. ")]    
        [Browsable(true)]
        public bool AllowDocking
        {
            get { return allowDocking; }
            set 
            {
                allowDocking = value;
            }
        }        

        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Indicates whether draging is allowed. Tool windows cannot be drag if set to false.")]
        [Category("Behavior")]
        public bool AllowDrag
        {
            get
            {
                return allowDrag;
            }
            set
            {
                allowDrag = value;
            }
        }        

        

        [Browsable(false)]
        public bool IsDesignMode
        {
            get
            {
                return this.DesignMode;
            }
        }
       
        public DockableWindowCollection GetManagedDockables(DockState state)
        {
            DockableWindowCollection dockables = new DockableWindowCollection();
            
            Int32 i = 0;
            DockState currentState;

            while (i < this.DockingSites.Count)
            {

                for (Int32 j = 0; j < this.DockingSites[i].ManagedDockables.Count; j++)
                {
                    currentState = this.DockingSites[i].ManagedDockables[j].DockState;

                    if ((state &
                      currentState) == currentState)
                    {
                        dockables.Add(this.DockingSites[i].ManagedDockables[j]);
                    }
                }

                i++;
            }

            IDockable autoHideDockable;

            i = 0;

            if ((state & DockState.AutoHide) == DockState.AutoHide
                && this.AutoHideDockables != null)
            {
                while (i < this.AutoHideDockables.Length)
                {
                    autoHideDockable = this.AutoHideDockables[i] as IDockable;

                    if (autoHideDockable != null)
                    {
                        dockables.Add(autoHideDockable);
                    }

                    i++;
                }
            }


            return dockables; 
        }

        public DockableWindowCollection GetManagedDockables()
        {
            DockableWindowCollection dockables = new DockableWindowCollection();
            
            for (int i=0; i<this.DockingSites.Count;i++)
            {
                dockables.AddRange(this.DockingSites[i].ManagedDockables);
            }
            
            if (this.AutoHideDockables != null)
            {
                for (int i=0; i<this.AutoHideDockables.Length;i++)
                {
                    if (this.AutoHideDockables[i] as IDockable != null)
                    {
                        dockables.Add(this.AutoHideDockables[i] as IDockable);
                    }
                }
            }
            
            return dockables; 
        }
        #endregion		
		#region Tabbed Document Properties

		[Browsable(false)]
		public IDockable ActiveDocument
		{
			get
			{
				return (this.PrimarySite as DockSite).ActiveDocument;
			}
			set
			{
				(this.PrimarySite as DockSite).ActiveDocument = value;
			}
		}
        #endregion
        #endregion
        #region Tabbed Document related methods

        /// <summary>
        /// Closes all the tabbed documents.
        /// </summary>
        public void CloseAllDocuments()
        {
            (this.PrimarySite as DockSite).CloseAllDocuments();
        }

        public void CloseAllDocuments(IDockable excludeWindow)
        {
            (this.PrimarySite as DockSite).CloseAllDocuments(excludeWindow);
        }

        public void CloseAllDocuments(bool removeDocumentContainer)
        {
            (this.PrimarySite as DockSite).CloseAllDocuments(removeDocumentContainer);
        }

        /// <summary>
        /// Closes the specified document.
        /// </summary>
        /// <param name="window">Specifies the window to be closed</param>
        public void CloseDocument(IDockable window)
        {
            (this.PrimarySite as DockSite).CloseDocument(window);
        }

        /// <summary>
        /// Gets the collection of all tabbed documents that are currently hosted by the current docking manager.
        /// </summary>
        [Browsable(false)]
        public DockableWindowCollection Documents
        {
            get
            {
                return (this.PrimarySite as DockSite).Documents;
            }
        }

        /// <summary>
        /// Attemps to move a tabbed document window to the next tab group, by preffering the right one.
        /// If there is no tab group to the right, then the move operation will be performed to tab group that at the left of the provided
        /// window container.
        /// </summary>
        /// <param name="window">Specifies the window to move to the next tab group</param>
        public void MoveToNextTabGroup(IDockable window)
        {
            (this.PrimarySite as DockSite).MoveToNextTabGroup(window);
        }

        /// <summary>
        /// Attemps to move a tabbed document window to the previous tab group, by preffering the left one.
        /// If there is no tab group to the left, then the move operation will be performed to tab group that at the right of the provided
        /// window container.
        /// </summary>
        /// <param name="window">Specifies the window to move to the previous tab group</param>
        public void MoveToPreviousTabGroup(IDockable window)
        {
            (this.PrimarySite as DockSite).MoveToPreviousTabGroup(window);
        }

        /// <summary>
        /// Attemps to move the specified dockable window to new tab group, placed at the bottom of the parent tab group.
        /// </summary>
        /// <param name="window"></param>
        /// <returns>True if the window is successfully moved to new tab group, false otherwise</returns>
        public bool NewHorizontalTabGroup(IDockable window)
        {
            return (this.PrimarySite as DockSite).NewHorizontalTabGroup(window);
        }

        /// <summary>
        /// Attemps to move the specified dockable window to new tab group, placed at the right of the parent tab group.
        /// </summary>
        /// <param name="window"></param>
        /// <returns>True if the window is successfully moved to new tab group, false otherwise</returns>
        public bool NewVerticalTabGroup(IDockable window)
        {
            return (this.PrimarySite as DockSite).NewVerticalTabGroup(window);
        }

        public void SetDocument(IDockable window)
		{
            this.PrimarySite.SetDocument(window);
		}

        public void RemoveDocument(IDockable window)
        {
            (this.PrimarySite as DockSite).RemoveDocument(window);
        }

        #region TabbedDokument Properties
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates whether the tabbed document context menu will be visible.")]
        [Browsable(true)]
        public bool TdiContextMenuVisible
        {
            get { return tdiContextMenuVisible; }
            set 
            { tdiContextMenuVisible = value; 
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates whether the tabbed document active dropdown menu will be visible.")]
        [Browsable(true)]
        public bool TdiActiveMenuVisible
        {
            get { return tdiActiveMenuVisible; }
            set 
            {
                tdiActiveMenuVisible = value;
                
                Control pSite = this.PrimarySite as Control;
                if (pSite != null)
				{
                	pSite.PerformLayout();				
				}
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates whether the tabbed document close button will be visible.")]
        [Browsable(true)]
        public bool TdiCloseButtonVisible
        {
            get { return tdiCloseButtonVisible; }
            set 
            { 
                tdiCloseButtonVisible = value;
                Control pSite = this.PrimarySite as Control;
                if (pSite != null)
                    pSite.PerformLayout();
            }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Indicates whether the tabbed document main container initially will be visible.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool TdiContainerVisible 
        {
            get { return tdiContainerVisible; }
            set 
            { 
                this.DockingSite.TdiContainerVisible = value;
                tdiContainerVisible = DockingSite.TdiContainerVisible;
            }
        }
        #endregion
        #endregion		
		#region Drag Dock

        [Category("Behavior")]
        [DefaultValue(0.5)]
        [TypeConverter(typeof(System.Windows.Forms.OpacityConverter))]        
        [Browsable(true)]
        public double DragDockOpacity
        {
            get { return dragDockOpacity; }
            set
            {
                if (value > 1.0)
                    value = 1.0;
                else if (value < 0)
                    value = 0;
                dragDockOpacity = value;
            }
        }
        #endregion
        #region CTRL+TAB Navigation


        
        [DefaultValue(true)]
        [Description("Indicates whether whether quickBrowser - a IDockable selection dialog that can be accessed by pressing CTRL+TAB - should appear or not.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool UseQuickNavigator
        {
            get { return quickNavigatorDialog; }
            set { quickNavigatorDialog = value;}
        }
        #endregion
        #region Public Events

        [Category("Action")]
        [Description("Occurs when the docking layout is saved to file")]
        public event EventHandler LayoutSaved;
		
        [Category("Action")]
        [Description("Occurs when the docking layout is loaded from file")]
		public event EventHandler LayoutLoaded;

        #endregion
        #region XML Save and Load

        /// <summary>
        /// Resets the docking configuration, removing all DockableWindows.
        /// </summary>
        public void Reset()
        {
            this.AutoHideClear();

            DockSite primarySite = PrimarySite as DockSite;
            if (primarySite != null)
            {
                primarySite.RootNode.Left = primarySite.RootNode.Right = null;
                primarySite.Controls.Clear();
            }

            DockSite dockSite;
            FloatContainer floatContainer;

            while (dockingSites.Count > 1)
            {
                dockSite = dockingSites[1] as DockSite;
                if (dockSite != null)
                {                    

                    floatContainer = dockSite.Parent as FloatContainer;
                    if (floatContainer != null)
                    {
                        floatContainer.Dispose();
                    }
                    else
                    {
                        dockSite.Dispose();
                        dockingSites.RemoveAt(1);
                    }
                }
            }

            IDockable currentDockable;
            int i = managedDockables.Count - 1;

            while (i >= 0)
            {
                currentDockable = managedDockables[i];
                managedDockables.RemoveAt(i);
                (currentDockable as IDisposable).Dispose();

                i--;
            }      
        }

		public void SaveXML(string fileName)
		{
			XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
			XmlDockingManager manager = new XmlDockingManager(this);
			XmlSerializer ser = new XmlSerializer(typeof(XmlDockingManager));
			ser.Serialize(writer, manager);
			writer.Close();

            this.OnLayoutSaved();
		}

        public void LoadXML(string fileName)
        {
            this.ProcessEvents = false;            

            XmlTextReader textReader = new XmlTextReader(fileName);            
            try
            {
            textReader.XmlResolver = null;

            XmlSerializer serializer = new XmlSerializer(typeof(XmlDockingManager));            

            XmlDockingManager manager = serializer.Deserialize(textReader) as XmlDockingManager;            

            textReader.Close();                     
                        
            LoadFromXmlCore(manager);

            this.OnLayoutLoaded();
            }
            finally
            {
                textReader.Close();
                this.ProcessEvents = true;
            }
        }       

        private void GetDockablesFromTree(BinaryNode<LayoutList> node, List<IDockable> dockables)
        {
            if (node != null)
            {
                GetDockablesFromTree(node.Left, dockables);
                GetDockablesFromTree(node.Right, dockables);                
                
                foreach (IDockable dockable in node.Value)
                    dockables.Add(dockable);
            }

        }

        private void LoadFromXmlCore(XmlDockingManager manager)
        {
            this.SuspendLayout();

            FloatContainer currentWindow; 
            while (dockingSites.Count > 1)
            {
                currentWindow = (dockingSites[1] as DockSite).Parent as FloatContainer;
                if (currentWindow != null)
                {
                    currentWindow.Dispose();
                }
                else
                {
                    (dockingSites[1] as DockSite).Dispose();

                    dockingSites.RemoveAt(1);
                }

            }

            this.DockingSites.Clear();

            System.ComponentModel.Design.IDesignerHost documentControlDesignerHost = null;
            if (DesignMode)
            {
                documentControlDesignerHost = (System.ComponentModel.Design.IDesignerHost)this.Site.GetService(typeof(System.ComponentModel.Design.IDesignerHost));
            }            
            List<IDockingSite> sitesList = manager.Deserialize(this, documentControlDesignerHost);

            if (sitesList.Count > 0 &&
                sitesList[0] is DockSite)
            {
                // serialization in DesignMode 
                // if the document browser control in manager, is no more in the layout , it has to be removed from design window
                if (this.LoadFromDesigner)
                {
                    List<IDockable> dockList;
                    Boolean existsFormInDataMember;

                    foreach (IDockable currentDockable in PrimarySite.ManagedDockables)
                    {
                        //check the relation between currentDockableWindow and Manager
                        if (currentDockable is DockPanel)
                        {
                            existsFormInDataMember = false;
                            dockList = new List<IDockable>();
                            GetDockablesFromTree((sitesList[0] as DockSite).RootNode, dockList);

                            foreach (IDockable dock in dockList)
                                if (dock.ID == currentDockable.ID) existsFormInDataMember = true;
                            
                            if (!existsFormInDataMember)
                            {
                                (PrimarySite as DockSite).Remove(currentDockable, false);

                                // we have to destroy the page only if it was created in designer
                                if (DesignMode && currentDockable is System.ComponentModel.IComponent)
                                    documentControlDesignerHost.DestroyComponent(currentDockable as System.ComponentModel.IComponent);
                            }
                        }
                    }
                }

                this.AutoHideClear();
                DockingSite.LoadState((sitesList[0] as DockSite).RootNode);
                DockingSite.RebuildSite();
            }

          
          
            Form parentForm = this.FindForm();
            int pozFloatingSites = 100;
			
            for (int i = 1; i < sitesList.Count && !DesignMode; i++)
            {
                Size s = new Size(DEFAULT_PANEL_SIZE,DEFAULT_PANEL_SIZE);
                currentWindow = new FloatContainer(this);
                currentWindow.Owner = parentForm;

                currentWindow.InitializeSite(sitesList[i] as DockSite);
                currentWindow.DockingSite.LoadState((sitesList[i] as DockSite).RootNode);
                (currentWindow.DockingSite as DockSite).RebuildSite();

                if ((currentWindow.DockingSite as DockSite).ManagedDockables.Count > 0)
                {                    
                    s = (currentWindow.DockingSite as DockSite).ManagedDockables[0].PreferredFloatSize;
                }
                Point pozition = (sitesList[i] as DockSite).Location;
				if (pozition == Point.Empty) pozition = new Point(pozFloatingSites, pozFloatingSites);
                currentWindow.Bounds = new Rectangle(pozition, s);
                
                if ((sitesList[i] as DockSite).Hashtable.ContainsKey("Visible"))
                {
                    if ((Boolean)(sitesList[i] as DockSite).Hashtable["Visible"])
                    {
                        currentWindow.Show();
                    }
                }
                else
                { currentWindow.Show(); }
                
                pozFloatingSites += 20;

                
            }

            this.ResumeLayout();
        }
       
		#endregion

        #region LayoutTree
        string layoutTree = string.Empty;

        internal string GetTreeXml()
        {
            StringBuilder strBuilder = new StringBuilder();
            System.IO.StringWriter stringWriter =
            new System.IO.StringWriter(strBuilder);
            XmlDockingManager manager = new XmlDockingManager(this);
            XmlSerializer ser = new XmlSerializer(typeof(XmlDockingManager));
            ser.Serialize(stringWriter, manager);
            stringWriter.Close();

            return strBuilder.ToString();
        }

        internal void SetTreeXml(string xmlContent)
        {
            System.IO.StringReader stringReader = new System.IO.StringReader(xmlContent);
            XmlSerializer ser = new XmlSerializer(typeof(XmlDockingManager));
            XmlDockingManager manager = ser.Deserialize(stringReader) as XmlDockingManager;

            this.LoadFromXmlCore(manager);

            this.OnLayoutLoaded();
        }




        [Browsable(false)]
        [DefaultValue("")]        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]        
        public string LayoutTree
        {
            get
            {
                return this.GetTreeXml();
            }
            set
            {
                this.layoutTree = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DockSite PrimarySiteComponent
		{get
		{return this.DockingSite;}}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DockLayout
        {
            get { return GetTreeXml(); }
            set { SetTreeXml(value); }
        }
        #endregion
        #region StyleSheet StyleSheet
        [Category("StyleSheet")]
        [Editor(
            typeof(Telerik.WinControls.Docking.Design.DockThemeNameEditor),
            typeof(UITypeEditor))]
        [Browsable(true)]
        [Description("Gets or sets theme name.")]
        [DefaultValue("")]
        public string ThemeName
        {
            get
            {
                return themeName;
            }
            set
            {
                this.themeName = value;

                for (int i = 0; i < this.DockingSites.Count; i++)
                {
                    DockSite site = this.DockingSites[i] as DockSite;
                    if (site != null)
                    {
                        // we apply styles to all controls in Controls collection that are RadControls
                        for (int j = 0; j < site.Controls.Count; j++)
                        {
                            RadControl control = site.Controls[j] as RadControl;
                            if (control != null)
                            {
                                control.ThemeName = this.themeName;
                            }
                        }
                    }
                }

                this.AutoHideThemeName = themeName;

                DragDockManager dragDockManager = this.dragManager as DragDockManager;
                if (dragDockManager != null)
                {
                    dragDockManager.ThemeName = themeName;
                }
            }
        }
        #endregion
        #region FixedSplitters

        [DefaultValue(false)]
        [Category("Layout")]
        [Browsable(true)]
        [Description("Determines if the splitters can move.")]
		public bool FixedSplitters
		{
			get
			{
				return fixedSplitters;
			}
			set
			{
				fixedSplitters = value;				
			}
		}
        #endregion

        #region MDI Support

        MdiController mdiController = null;        

        internal MdiController MdiControllerInternal
        {
            get
            {
                return this.mdiController;
            }
        }

		[Browsable(true)]
		[Description("Allows DockingManager to automatically take control of MDI child windows of parent form.")]		
		[Category("Behavior")]
		[DefaultValue(false)]
        public bool AutoDetectMdiChildForms
        {
            get
            {
                return this.autoDetectMdiChildForms;
            }
            set
            {
                if (value != this.autoDetectMdiChildForms)
                {
                    // change current status
                    this.autoDetectMdiChildForms = value;

                    if (value)
                    {
                        // turn it on
                        this.mdiController = new MdiController(this);
                    }
                    else
                    {
                        // turn it off
                        if (this.mdiController != null)
                        {
                            this.mdiController.Dispose();
                            this.mdiController = null;
                        }
                    }
                }
            }
        }
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public Form[] MdiChildren
        {
            get
            {
                if (this.mdiController != null)
                {
                    List<Form> tmpMdiChildren = new List<Form>();
                    int i = 0;
                    while (i < this.Documents.Count)
                    {
                        if (this.Documents[i] is DocumentPane &&
                        (this.Documents[i] as DocumentPane).MdiChildInternal != null)
                        {
                            tmpMdiChildren.Add((this.Documents[i] as DocumentPane).MdiChildInternal);
                        }
                        i++;
                    }

                    Form[] mdiChildren = new Form[tmpMdiChildren.Count];
                    tmpMdiChildren.CopyTo(mdiChildren, 0);
                    return mdiChildren;
                }
                return new Form[0];
            }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public Form ActiveMdiChild
        {
            get
            {

                List<Form> tmpMdiChildren = new List<Form>();
                int i = 0;
                while (i < this.Documents.Count)
                {
                    if (this.Documents[i] is DocumentPane &&
                        (this.Documents[i] as DocumentPane).MdiChildInternal != null &&
                        (this.Documents[i] as DocumentPane).MdiChildInternal.ContainsFocus)
                    {
                        return (this.Documents[i] as DocumentPane).MdiChildInternal;
                    }

                    i++;
                }


                return null;
            }
        }

        public void ActivateMdiChild(Form form)
        {
            if (form == null)
                return ;
                
            int i=0;
            while(i<this.Documents.Count)
            {
                if (this.Documents[i] is DocumentPane && 
                    (this.Documents[i] as DocumentPane).MdiChildInternal == form)
                {
                    (this.Documents[i] as DocumentPane).Activate();
                    return ;
                }
                i++;
            }
        }

        protected virtual void OnMdiChildActivate(EventArgs e)
        {
            EventHandler handler = (EventHandler)(base.Events[EVENT_MDI_CHILD_ACTIVATE]);
            if (handler != null)
            {
                handler(this, e);
            }
        }
		
        internal void OnMdiChildActivateInternal(object sender, EventArgs e)
        {
            (sender as Form).Focus();
            this.OnMdiChildActivate(e);
        }

        private static readonly object EVENT_MDI_CHILD_ACTIVATE = new object();
        public event EventHandler MdiChildActivate
        {
            add
            {
                Events.AddHandler(EVENT_MDI_CHILD_ACTIVATE, value);
            }
            remove
            {
                Events.RemoveHandler(EVENT_MDI_CHILD_ACTIVATE, value);
            }
        }
                            
        #endregion        
        #region ContextMenu Localization Properties
               
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ContextMenuLocalizationSettings LocalizationSettings
        {
            get { return contextMenuSettings; }
        }


        #endregion
    }
}
