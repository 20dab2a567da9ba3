/*
 * Defines a dock window that holds document content. It reports DockType.Document, may keep a
 * reference to an MDI child form, and starts with a dark system back colour and the caption
 * "Document". The DockState setter filters a few transitions; for the rest it stores the new state
 * and asks the dock manager to float, dock, hide or tab the pane. The Text setter keeps the
 * caption of the pane's tab in a document presenter in step with the stored text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using Telerik.WinControls.Docking.Design;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// Represents a pane for storing document windows.
	/// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(LayoutElementDesigner))]
    [Designer("System.Windows.Forms.Design.UserControlDocumentDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(IRootDesigner))]
    public class DocumentPane : DockWindow
	{		
		/// <summary>
		/// Backing field for both MdiChildInternal, which other code in the assembly can set, and
		/// the read-only public MdiChild; nothing here creates or disposes the form.
		/// </summary>
		private Form mdiChild;	
		static DocumentPane()
		{
		}

        /// <summary>
        /// Initializes a new instance of the DocumentPane class.
        /// </summary>
		public DocumentPane()
		{
            this.BackColor = SystemColors.ControlDark;
            this.text = "Document";
		}

        internal Form MdiChildInternal
        {
            get
            {
                return this.mdiChild;
            }
            set
            {
                this.mdiChild = value;
            }
        }

        /// <summary>
        /// Gets an instance of the System.Windows.Forms.Form class which represents the current MdiChild form.
        /// </summary>
        [Browsable(false)]
		public Form MdiChild
		{
			get
			{
                return this.mdiChild;
			}
		}

        /// <summary>
        /// Gets or sets current DockState for the IDockable window.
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
                // Setting the same state does nothing, and Floating is silently refused at design
                // time.
                if ((this.dockState == value) || ((base.DesignMode) && (value == DockState.Floating)))
                {
                }
                else if (((this.dockState == DockState.Hidden) || (this.dockState == DockState.AutoHide)) && ((value == DockState.Docked) || (value == DockState.Default)))
                {
                    // Leaving Hidden or AutoHide for Docked or Default goes through Show instead
                    // of assigning the field here, so the state read afterwards depends on what
                    // Show does.
                    this.Show();
                }
                else if ((this.dockState == DockState.Docked) && ((value == DockState.Hidden) || (value == DockState.AutoHide)))
                {
                    // The field is not assigned in this branch either; one Hide call covers both
                    // targets through its AutoHide flag, and nothing happens without a manager.
                    if (this.DockManager != null) this.DockManager.Hide(this, value == DockState.AutoHide);
                }
                else if ((this.dockState == DockState.TabbedDocument) && (value == DockState.AutoHide))
                {
                    // At design time this pair of transitions throws; at run time it is ignored
                    // and the state stays as it was.
                    if (base.DesignMode)
                    {
                        throw new NotSupportedException("This is not valid state for tabbed document container.");
                    }
                }
                else if ((this.dockState == DockState.AutoHide) && (value == DockState.TabbedDocument))
                {
                    if (base.DesignMode)
                    {
                        throw new NotSupportedException("This is not valid state for DocumentPane.");
                    }
                }
                else
                {
                    // The field is written before the switch, so the manager calls below already
                    // see the new state; the four states ending in Alike are only recorded.
                    dockState = value;
                    if (manager != null)
                    {
                        switch (dockState)
                        {
                            case DockState.FloatingDockableAlike:
                                break;
                            case DockState.FloatingDocumentAlike:
                                break;
                            case DockState.DockedDocumentAlike:
                                break;
                            case DockState.FloatingDockableDocumentAlike:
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
                                this.DockManager.PrimarySite.SetDocument(this);
                                break;
                            case DockState.Default:
                                // Default docks exactly like Docked, at the pane's current
                                // DockPosition.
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
		public override DockType DockType
		{
			get
			{
				return DockType.Document;
			}
		}

		/// <summary>
		/// Gets or sets the window caption.
		/// </summary>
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
				this.text = value;
                // Only a DocumentPresenterControl is updated; with any other presenter, or no tab
                // for this pane, just the field changes.
                if (this.DefaultPresenter != null)
                {
                    DocumentPresenterControl presenter = this.DefaultPresenter as DocumentPresenterControl;
                    if (presenter != null)
                    {
                        DockableTab tab = presenter.DocumentPresenterElement.GetTabByElement(this);
                        if (tab != null)
                        {
                            tab.Text = this.text;
                            // Lays the tab out again after its text changes, so the strip reflects
                            // the new caption.
                            presenter.DocumentPresenterElement.TabStripElement.PerformLayoutCore(tab);
                        }
                    }
                }                
			}
		}
	}
}
