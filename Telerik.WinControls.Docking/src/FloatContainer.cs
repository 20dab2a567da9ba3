/*
 * A sizable tool-window form that hosts one DockSite of type FloatingContainerSite filling its
 * client area, and acts as a tool-window dockable in the docking framework. WndProc intercepts
 * caption mouse messages. A left press starts a drag through the manager's DragManager, a double
 * click redocks the single dockable the site holds, and a right click opens that dockable's
 * DockContextMenu. On closing, each managed dockable is asked to close and those that agree are
 * hidden; the form close is then cancelled and the form hidden instead. Dispose and DisposeSite
 * take the site out of the manager's DockingSites list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using System.Runtime.InteropServices;

namespace Telerik.WinControls.Docking
{
    /// <summary>
    /// Implements Floating Container.
    /// </summary>
	[System.ComponentModel.Localizable(false)]
	public class FloatContainer : System.Windows.Forms.Form, IDockable, ILayoutController, IDraggable
	{
        /// <summary>
        /// Gets the default size of container form.
        /// </summary>
        public static readonly Size StartupSize = new Size(300, 300);

        #region Private Attributes
        /// <summary>
        /// Drag Manager
        /// </summary>
        private IDragManager dragManager;
        /// <summary>
        /// DockingManager instance.
        /// </summary>
		private IDockManager dockingManager;
        /// <summary>
        /// The current docking site.
        /// </summary>
		private IDockingSite dockingSite;
        /// <summary>
        /// Image for this floating container.
        /// </summary>
		private Image image;
        /// <summary>
        /// Description about the current floating container.
        /// </summary>
		private string description;
        /// <summary>
        /// Indicate current wndow state.
        /// </summary>
        private DockState dockState = DockState.Default;
        /// <summary>
        /// Global unique identifier for this instance.
        /// </summary>
        private Guid guid = Guid.NewGuid();
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize new instance of the FloatContainer class.
        /// </summary>
		public FloatContainer()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// No minimize or maximize buttons, no size grip and no taskbar button. Manual start
			// position means the form opens wherever the caller sets Location, at the 300 by 300
			// StartupSize.
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.Manual;
			Size = StartupSize;
			
			TopLevel = true;

			// Painting is double-buffered and done entirely by the control during WM_PAINT.
			DoubleBuffered = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
		}

        /// <summary>
        /// Initialize new instance of the FloatContainer class.
        /// </summary>
        /// <param name="dockingManager">Associated <see cref="DockingManager">DockingManager</see> for this FloatingContainer.</param>
		public FloatContainer(IDockManager dockingManager)
			: this()
		{
			// The manager is stored before InitializeSite because the new site is given it. Layout
			// is suspended so that adding the filling site causes a single layout pass.
			this.dockingManager = dockingManager;
			SuspendLayout();
			InitializeSite();
			ResumeLayout();
		}
		#endregion

        /// <summary>
        /// Initialize site <see cref="DockSite">DockSite></see>
        /// </summary>
		protected virtual void InitializeSite()
		{
			// Does nothing if a site already exists. Otherwise it adds a floating-container
			// DockSite, reads it back as Controls[0], which assumes no control was added before
			// it, docks it to fill the form and hands it the manager.
			if (DockingSite == null)
			{
				Controls.Add(new DockSite(DockingSiteType.FloatingContainerSite));
				Controls[0].Dock = DockStyle.Fill;
				DockingSite = Controls[0] as IDockingSite;
				DockingSite.DockingManager = dockingManager;
			}
		}

		/// <summary>
		/// Adopts an existing DockSite instead of creating one. It clears the form's controls,
		/// re-types the site as a floating container site, fills the form with it and takes the
		/// manager from the site. Skipped when a site is already set.
		/// </summary>
		internal virtual void InitializeSite(DockSite site)
		{
            if (DockingSite == null)
			{
				Controls.Clear();
				site.InitSiteType(DockingSiteType.FloatingContainerSite);
				Controls.Add(site);
				site.Dock = DockStyle.Fill;				
				DockingSite = site;
				dockingManager = site.DockingManager;
			}
		}

        /// <summary>
        /// Dispose the active docking site.
        /// </summary>
		protected virtual void DisposeSite()
		{
            // Removes the site from the manager's DockingSites list and forgets it. The DockSite
            // control itself stays in Controls and is not disposed here.
            if (DockingSite != null)
			{
				dockingManager.DockingSites.Remove(DockingSite);
				DockingSite = null;
			}
		}



		/// <summary>
		/// Finds what a caption drag or click acts on by walking the site's layout tree. For a
		/// floating container site it first steps one level down: to Right when the root is an
		/// inner node with no Left child, to Left otherwise. A leaf yields its LayoutList. An inner
		/// node with both children yields the node itself, meaning a split layout. An inner node
		/// with one child yields that child's value. Example: a root whose only child is a Right
		/// leaf returns that leaf's LayoutList.
		/// </summary>
		internal object GetDraggedDockableInstance()
		{
			if (DockingSite != null && DockingSite is DockSite)
			{

				BinaryNode<LayoutList> node = ((DockSite)DockingSite).RootNode;
				if (node != null)
				{
					if (DockingSite.DockingSiteType == DockingSiteType.FloatingContainerSite)
					{
						if (!node.IsLeaf && node.Left == null)
						{
							node = node.Right;
						}
						else
						{
							node = node.Left;
						}
					}

					if (node.IsLeaf)
					{
						return node.Value;
					}
					else
					{
						if (node.Left != null && node.Right != null)
							return node;
						else
							if (node.Left == null)
								return node.Right.Value;
							else
								return node.Left.Value;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Null whenever GetDraggedDockableInstance returns something that is not IDraggable.
		/// </summary>
		public IDraggable DraggedInstance
		{
			get
			{
				return GetDraggedDockableInstance() as IDraggable;
			}
		}

		internal void InitTransparent()
		{	
			// Reads the extended style the form would be created with, adds the flag and writes
			// the whole value to the live window; reading Handle forces the window to exist.
			// ClearTransparent does the same with the flag removed.
			CreateParams ps = CreateParams;
			ps.ExStyle |= 0x20; // WS_EX_TRANSPARENT
			UnsafeNativeMethods.SetWindowLong(new HandleRef(this, this.Handle), (int)NativeConstants.GWL.GWL_EXSTYLE, new HandleRef(null, (System.IntPtr)ps.ExStyle));
		}

		internal void ClearTransparent()
		{
			CreateParams ps = CreateParams;
			ps.ExStyle = ps.ExStyle & ~0x20; // WS_EX_TRANSPARENT
			UnsafeNativeMethods.SetWindowLong(new HandleRef(this, this.Handle), (int)NativeConstants.GWL.GWL_EXSTYLE, new HandleRef(null, (System.IntPtr)ps.ExStyle));
		}


		/// <summary>
		/// Activates the form first. If the manager allows floating or docking, the caption press
		/// goes to the drag manager with this form as the dragged object. Otherwise default
		/// handling runs, so the window moves the usual way.
		/// </summary>
		protected virtual void WmMouseDown(ref Message m)
		{
            Activate();
			if (DockManager != null && 
				(DockManager.AllowFloating || DockManager.AllowDocking))
			{
				DockManager.DragManager.BeginDrag(MousePosition, this, null);
			}
			else
				base.WndProc(ref m);
		}

		/// <summary>
		/// A double click does nothing when the caption content is a split layout. A single
		/// dockable is docked through the DockingManager at the left edge, or at a LayoutList's
		/// HidePosition.
		/// </summary>
		protected virtual void WmDoubleClick()
		{
			BinaryNode<LayoutList> node = GetDraggedDockableInstance() as BinaryNode<LayoutList>;
			if (node != null)
			{
			}
			else
			{
				IDockable dockable = GetDraggedDockableInstance() as IDockable;
				if (dockable != null)
				{
					DockPosition pos = DockPosition.Left;
					if (dockable is LayoutList)
						pos = ((LayoutList)dockable).HidePosition;
					(DockManager as DockingManager).SetDock(dockable, pos);
				}
			}
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
            // keep the floating window open.
			for (int i = 0; i < DockingSite.ManagedDockables.Count; i++)
			{
				// If RaiseClosing returns false, that dockable is hidden in the site. If it
				// returns true, the form close is cancelled and the method returns at once, before
				// the base method runs and without visiting later dockables.
				ISupportDockingInternal isdi = DockingSite.ManagedDockables[i] as ISupportDockingInternal;
				if (isdi != null)
				{
					if (!isdi.RaiseClosing(DockingSite.ManagedDockables[i], new CancelEventArgs()))
						DockingSite.Hide(DockingSite.ManagedDockables[i]);
					else
					{
						e.Cancel = true;
						return;
					}
				}
			}

			// Once past the loop, the close is cancelled regardless and the form is hidden
			// instead. The base method runs with Cancel already set to true.
			e.Cancel = true;
			base.OnClosing(e);
            Hide();
		}

		protected override void SetVisibleCore(bool value)
		{
			// When hiding, the owner is activated first so that focus goes back to it.
			if (value == false && Owner != null)
			{
				Owner.Activate();
			}
			base.SetVisibleCore(value);
		}

		protected override void WndProc(ref Message m)
		{
			// After disposal, every message goes straight to default handling.
			if (IsDisposed)
			{
				base.WndProc(ref m);
				return;
			}

			int msg = m.Msg;
			// The parameters are truncated to int with unchecked, so the comparisons also work
			// when the values come from 64-bit pointers.
			int wParam = unchecked((int)m.WParam.ToInt64());
			int lParam = unchecked((int)m.LParam.ToInt64());

            switch (msg)
            {
                // Each non-client button message is handled only when the hit test in wParam is
                // the caption. Elsewhere, such as on the borders, it falls through to default
                // handling.
                case (int)NativeConstants.Messages.WM_NCLBUTTONDBLCLK:
                    if (wParam == (int)NativeConstants.NCHITTEST.HTCAPTION)
                    {
                        WmDoubleClick();
                        return;
                    }
                    break;

                case (int)NativeConstants.Messages.WM_NCLBUTTONDOWN:
                    if (wParam == (int)NativeConstants.NCHITTEST.HTCAPTION)
                    {
                        WmMouseDown(ref m);
                        return;
                    }
                    break;

                // Opens a menu for the caption's dockable: a DockWindow's own menu, a LayoutList's
                // active DockWindow's menu, or a new DockContextMenu for the LayoutList when its
                // active element is not a DockWindow. For any dockable found, the message is
                // consumed. For a split layout or an empty site, nothing is found and default
                // handling runs.
                case (int)NativeConstants.Messages.WM_NCRBUTTONDOWN:
                    if (wParam == (int)NativeConstants.NCHITTEST.HTCAPTION)
                    {
                        IDockable dockable = GetDraggedDockableInstance() as IDockable;
                        if (dockable != null)
                        {
                            if (dockable is DockWindow)
                            {
                                ((DockWindow)dockable).DockContextMenu.Show(MousePosition);
                            }
                            else if (dockable is LayoutList)
                            {
                                DockWindow dw = ((LayoutList)dockable).ActiveElement as DockWindow;
                                if (dw != null)
                                {
                                    dw.DockContextMenu.Show(MousePosition);
                                }
                                else
                                {
                                    DockContextMenu dcm = new DockContextMenu(dockable);
                                    dcm.Show(MousePosition);
                                }
                            }
                            return;
                        }
                    }
                    break;
            }

			base.WndProc (ref m);
		}

		#region IDockable Members

		public IDockingSite DockingSite
		{
			get
			{
				return dockingSite;
			}

			set
			{
				dockingSite = value;
			}
		}

		public virtual IDockManager DockManager 
		{
			get
			{
				return dockingManager;
			}
		}

		public DockState DockState
		{
			get
			{
				return dockState;
			}

			set
			{
				dockState = value;
			}
		}

		public DockType DockType
		{
			get
			{
				return DockType.ToolWindow;
			}
		}

		/// <summary>
		/// Fixed values: DockPosition is always Default and both preferred sizes are Size.Empty.
		/// The setters discard what they are given.
		/// </summary>
		public DockPosition DockPosition
		{
			get
			{
				return DockPosition.Default;
			}

			set
			{
			}
		}

		/// <summary>
		/// Forwards IDockable.Activated subscriptions to the form's own Activated event.
		/// </summary>
		event EventHandler IDockable.Activated
		{
			add
			{
				Activated += value;
			}
			remove
			{
				Activated -= value;
			}
		}

		public Size PreferredDockSize
		{
			get
			{
				return Size.Empty;
			}

			set
			{
			}
		}

		public Size PreferredFloatSize
		{
			get
			{
				return Size.Empty;
			}

			set
			{
			}
		}

		void IDockable.Activate()
		{
			Activate();
		}

		/// <summary>
		/// Starts as a new Guid for each instance; the setter replaces it.
		/// </summary>
		public Guid ID
		{
			get
			{
				return guid;
			}
			set
			{
				guid = value;
			}
		}

		public Image Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
			}
		}
		#endregion

		#region ILayoutController Members

		/// <summary>
		/// An explicitly assigned drag manager takes precedence. Otherwise the docking manager's
		/// drag manager is used, which needs DockManager to be set.
		/// </summary>
		public IDragManager DragManager
		{
			get
			{
				if (dragManager != null)
				{
					return dragManager;
				}
				return DockManager.DragManager;
			}
			set
			{
				dragManager = value;
			}
		}

		#endregion

		#region IDraggable Members

		public void OnDragBegan()
		{
		}

		public void OnDragEnded()
		{
		}

		public Rectangle DragableFrame
		{
			get
			{
                return TelerikPaintHelper.GetWindowRect(this);
			}
		}

		#endregion

		#region ILayoutPresenter Members

		public ILayoutPresenter DefaultPresenter
		{
			get
			{
				return null;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// On explicit disposal, the site is taken out of the manager's DockingSites list
			// before the components container is disposed.
			if( disposing )
			{
				if (DockingSite != null)
				{
					dockingManager.DockingSites.Remove(DockingSite);
				}

				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "FloatContainer";
		}
	}
}
