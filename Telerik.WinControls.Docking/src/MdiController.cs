using System;
using System.Drawing;
using System.Windows.Forms;


using System.ComponentModel;
namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// Provide the ability of integrating Multiple documents (MdiChild) into the WindowDockingManager.
	/// </summary>
	internal class MdiController : IDisposable, ISupportInitialize
	{
		#region Private Variables

		//Fixed #702, #720 Null reference exception when the DockingManager is not a child of a Form control.
		private System.Windows.Forms.Form form = null;	//The parent of the dockingmanager (should be MDI container)

		//The MdiClient is the private mdi container in the MDI_Parent
		//We need this to hide it and capture a copy of the special 
		//client rectangle overriden in the MdiClient of MDI_Parent.
		private MdiClient mdiClient = null;			
			
		//Store the DockingManager in order to dock the MdiChild.
		private DockingManager manager = null;

		/// <summary>
		/// Holds the bounds the MdiClient had before HideMdiClient shrank it, so ShowMdiClient can
		/// put it back; it stays empty until the first hide.
		/// </summary>
		private Rectangle prevRect = new Rectangle();

		//Determine if the MdiController is used in TDI container mode.
		private bool tdiContainer = false;

		#endregion 

		#region Constructors

		/// <summary>
		/// Constuctor
		/// </summary>
		/// <param name="manager"></param>
		public MdiController(DockingManager manager)
		{
			// The controller starts in TDI mode, so an activated MDI child is reparented into its
			// DocumentPane unless IsTdiContainer is set to false afterwards.
			this.tdiContainer = true;

			this.manager = manager;
			// Form is still null at this point, so this call does nothing; the handlers are wired
			// only once a form is found.
			UnWireEvents();

			//Get the MDI parent.
			this.form = this.manager.FindForm();

			// FindForm returns null while the DockingManager has no parent form; WireEvents then
			// skips wiring, and EndInit retries both steps.
			WireEvents();
			// This must run after form is set, because the MdiClient is searched for among the
			// form's controls.
			InitMdiClient();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get the MdiClient object.
		/// </summary>
		public MdiClient MdiClient
		{
			get { return this.mdiClient; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Set the bound to bound for the mdiClient
		/// </summary>
		public void HideMdiClient()
		{
			// The bounds are saved before they are zeroed; hiding twice in a row would store the
			// empty rectangle and lose the real bounds.
			prevRect = mdiClient.Bounds;
			mdiClient.SetBounds(0, 0, 0, 0);
		}

		/// <summary>
		/// Query if the mdiClient is visible.
		/// </summary>
		public bool IsVisible
		{
			// A zero-sized MdiClient counts as hidden even though its Visible flag is never
			// changed.
			get { return !mdiClient.Bounds.IsEmpty; }
		}

		/// <summary>
		/// Get or set if the DockingManager is used as a TDI document container.
		/// </summary>
		public bool IsTdiContainer
		{
			get { return this.tdiContainer; }
			set { this.tdiContainer = value; }
		}

		/// <summary>
		/// Set the bound to the prevRect for showing the mdiClient
		/// </summary>
		public void ShowMdiClient()
		{
			// The bounds are reset only when they differ, which avoids a needless layout pass when
			// the client is already at its saved place.
			if (prevRect != mdiClient.Bounds)
				mdiClient.SetBounds(prevRect.Left,
						prevRect.Top,
						prevRect.Width, prevRect.Height);
		}

		#endregion

		#region Private Mehtods

		/// <summary>
		/// Find the mdi client in the parent of the dockingmanager.
		/// When the mdi client is found, hide it.
		/// </summary>
		private void InitMdiClient()
		{
			//Fixed #702, #720 Null reference exception when the DockingManager is not a child of a Form control.
			// Find the MdiClient in the parent of the dockingmanager.
			if (form != null)
			{
				int index = 0;
				// Only the first MdiClient found is used; if the form is not an MDI container,
				// mdiClient stays null.
				for (index = 0; index < form.Controls.Count; index++)
				{
					if (form.Controls[index] is MdiClient)
					{
						//Find it, store it and break the loop.
						this.mdiClient = (MdiClient)form.Controls[index];
						break;
					}
				}
			}

			// Hide the MdiClient from MdiParent.
			if (mdiClient != null)
			{
				// Docking is turned off first, otherwise the Fill dock of an MdiClient would
				// override the zero bounds set by HideMdiClient.
				mdiClient.Dock = DockStyle.None;
				HideMdiClient();
			}
		}

		#endregion

		#region Wire and unwire events

		/// <summary>
		/// If manager or form are not null, remove the event handling.
		/// </summary>
		private void UnWireEvents()
		{
			if (form != null)
			{
				form.MdiChildActivate -= new EventHandler(form_MdiChildActivate);
				form.ControlAdded -= new ControlEventHandler(form_ControlAdded);
				form.ControlRemoved -= new ControlEventHandler(form_ControlRemoved);
			}
		}

		/// <summary>
		/// If manager or form are not null, wire the event handling.
		/// </summary>
		private void WireEvents()
		{
			if (form != null)
			{
				form.MdiChildActivate += new EventHandler(form_MdiChildActivate);
				form.ControlAdded += new ControlEventHandler(form_ControlAdded);
				form.ControlRemoved += new ControlEventHandler(form_ControlRemoved);
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// See this.form_MdiChildActivate(object sender, EventArgs e)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void form_ControlRemoved(object sender, ControlEventArgs e)
		{
		}

		/// <summary>
		/// See this.form_MdiChildActivate(object sender, EventArgs e)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void form_ControlAdded(object sender, ControlEventArgs e)
		{
		}

		/// <summary>
		/// Used to add mdi child into DockingManager.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void form_MdiChildActivate(object sender, EventArgs e)
		{
			// ActiveMdiChild is null when the last child closes; the null check below then stops
			// any pane from being created.
			Form formMdiChild = form.ActiveMdiChild;

			//Avoid the duplicate mdichild in DockingManager
			for (int index=0; index<manager.Documents.Count; index++)
			{
				// A child already held by a pane is skipped, because the handler also runs on the
				// child's own Activated event.
				if (manager.Documents[index] is DocumentPane &&
				    ((DocumentPane)manager.Documents[index]).MdiChildInternal == formMdiChild)
					return;
			}

			//Add the mdichild to the DockingManager
			if (formMdiChild != null && !formMdiChild.IsDisposed)
			{
				// The border is removed so the child draws as plain content that fills the pane.
				formMdiChild.FormBorderStyle = FormBorderStyle.None;
				formMdiChild.Dock = DockStyle.Fill;

				//Get the Pane that will hold the MdiChild.
				DocumentPane dockPane = new DocumentPane();

				//Set title and text.
				dockPane.Text = formMdiChild.Text;

				//Add the pane as a TabbedDocumentPane or ToolWindow.
				manager.SetDocument(dockPane);

				//Set the dockPane.MdiChild.
				dockPane.MdiChildInternal = formMdiChild;

				if (tdiContainer)
				{
					dockPane.Controls.Add(formMdiChild);
					// Reactivating the child runs this handler again; the duplicate check above
					// makes that a no-op once the child has a pane.
					formMdiChild.Activated += new EventHandler(form_MdiChildActivate);
				}
				else
				{
					// Reposition the mdiClient in the place of the pane.
					System.Drawing.Rectangle	rect;

					// The pane rectangle is relative to the manager, so it is shifted by the
					// manager's position to get form coordinates.
					rect = dockPane.DefaultPresenter.PresenterClientBounds;
					rect.Offset(manager.Left, manager.Top);
					mdiClient.Bounds = rect;
					mdiClient.BringToFront();
				}
			}
		}

		#endregion

		#region IDispose Members

		/// <summary>
		/// Based on SDK:
		/// Use this function to perform cleanup operations on unmanaged code.
		/// </summary>
		public void Dispose()
		{
			UnWireEvents();
			// Documents builds a new collection on each read, so one snapshot is walked.
			DockableWindowCollection documents = manager.Documents;
			for (int index=0; index<documents.Count; index++)
			{
				if (documents[index] is DocumentPane && 
					((DocumentPane)documents[index]).MdiChildInternal != null)
				{
					manager.RemoveDocument(documents[index]);
				}
			}
		}

		#endregion

		#region ISupportInitialize Members

		/// <summary>
		/// Implement the ISupportInitialize.BeginInit().
		/// </summary>
		public void BeginInit()
		{
		}

		/// <summary>
		/// Implement the ISupportInitialize.EndInit().
		/// </summary>
		public void EndInit()
		{
			//Fixed #702, #720 Null reference exception when the DockingManager is not a child of a Form control.
			//Try to find the parent form (MDI container) again. This case may be that the
			//DockingManager has not a parent control until the InitializeComponent() function
			//run through. 
			if (form==null)
			{
				//Get the MDI parent.
				UnWireEvents();
				// The events are unwired before form is replaced, so that repeated calls do not
				// stack handlers on the same form.
				form = manager.FindForm();
				WireEvents();

				InitMdiClient();
			}
		}
		#endregion
	}
}
