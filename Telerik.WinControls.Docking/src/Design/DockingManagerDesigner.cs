/*
 * Makes the DockingManager's primary site the designable surface inside the manager, and supplies
 * the smart-tag commands that the manager and site designers share. The manager designer exposes
 * the site as its one internal control designer and parents new components to it. It also forwards
 * toolbox creation to the site's DockSiteDesigner and refuses to parent controls itself.
 * DockingSiteActionList binds its menu entries by name to its own methods. These call
 * CreateDockable or AddTabbedDocument on the site designer, open a modal layout dialog, or start
 * the system handler for help and search addresses.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using Telerik.WinControls;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics;
using System.Drawing;

namespace Telerik.WinControls.Docking.Design
{
	internal class DockingManagerDesigner : RadParentControlDesigner
	{
		private IDockingSite primarySite;
		private DockingManager manager;
		private DesignerActionListCollection actionLists;

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			this.manager = component as DockingManager;
			// The site is read once here. InternalControlDesigner, GetParentForComponent and
			// CreateToolCore all use this cached reference.
			this.primarySite = this.manager.PrimarySite;
            // EnableDesignMode lets the site be selected and edited as a child of the manager,
            // under the name PrimarySite.
            this.EnableDesignMode(this.primarySite as Control, "PrimarySite");
		}

        public override int NumberOfInternalControlDesigners()
        {
            return 1;
        }

        public override ControlDesigner InternalControlDesigner(int internalControlIndex)
        {
            // Any index returns the site's designer, which matches the count of one above.
            return DesignerHost.GetDesigner((IComponent)this.primarySite) as ControlDesigner;
        }

        protected override Control GetParentForComponent(IComponent component)
        {
            return this.primarySite as Control;
        }

        protected override IComponent[] CreateToolCore(System.Drawing.Design.ToolboxItem tool, int x, int y, int width, int height, bool hasLocation, bool hasSize)
        {
            // The tool is created through the site's designer, so the new component lands in the
            // dock site; this designer itself returns no components.
            DockSiteDesigner designer = (DockSiteDesigner)DesignerHost.GetDesigner(this.primarySite as IComponent);

            ParentControlDesigner.InvokeCreateTool(designer, tool);

            return null;
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);

            Pen borderPen = new Pen(Color.Red);
            borderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // Width and height are reduced by one so the dashed outline stays inside the client
            // area.
            Rectangle borderBounds = new Rectangle(this.manager.ClientRectangle.X, this.manager.ClientRectangle.Y,
                                                   this.manager.ClientRectangle.Width - 1, this.manager.ClientRectangle.Height - 1);

            pe.Graphics.DrawRectangle(borderPen, borderBounds);
            borderPen.Dispose();
        }

        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
        }

        public override bool CanParent(Control control)
        {
            // Returning false keeps controls from being parented to the manager directly.
            return false;
        }

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (this.actionLists == null)
				{
					this.BuildActionLists();
				}
				return this.actionLists;
			}
		}

		private void BuildActionLists()
		{
			this.actionLists = new DesignerActionListCollection();

			// The site is read from the component when the list is built. Its designer's
			// CreateDockable and AddTabbedDocument carry out the menu commands.
			IDockingSite site = (this.Component as DockingManager).PrimarySite;
			DockSiteDesigner designer = (DockSiteDesigner)DesignerHost.GetDesigner(site as IComponent);

			this.actionLists.Add(new DockingSiteActionList(site, designer));
		}
	}

	internal class DockingSiteActionList : DesignerActionList
	{
		private IDockingSite site;
		private IDesignerHost host;
        private IServiceProvider provider;

        DockSiteDesigner designer;
        /// <summary>
        /// Backing field for SearchString; it starts empty.
        /// </summary>
        internal string searchString = "";

		public DockingSiteActionList(IDockingSite site, DockSiteDesigner designer) : base(site as IComponent)
		{
			this.site = site;
			this.designer = designer;
			// The service provider is the site's ISite, and the designer host is taken from it.
			if (site is IComponent)
			{
				this.provider = (this.site as IComponent).Site;
			}

			this.host = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();

			// DesignerActionMethodItem finds each method by its name string, so every name must
			// match a method of this class. On later items, the extra arguments set the category
			// and description.
			items.Add(new DesignerActionMethodItem(this, "DockLeft", "Dock New Window To Left"));
			items.Add(new DesignerActionMethodItem(this, "DockTop", "Dock New Window To Top"));
			items.Add(new DesignerActionMethodItem(this, "DockRight", "Dock New Window To Right"));
			items.Add(new DesignerActionMethodItem(this, "DockBottom", "Dock New Window To Bottom"));
			items.Add(new DesignerActionMethodItem(this, "AddTabbedDocument", "Add Tabbed Document" ));
            items.Add(new DesignerActionMethodItem(this, "AdvancedLayout", "Show Advanced Layout Designer..."));

            //Help items
            items.Add(new DesignerActionHeaderItem("Learning center:", "Learning"));
            items.Add(new DesignerActionMethodItem(this, "OpenHelp", "On-line RadDock help", "Learning", "Open on-line help"));
            items.Add(new DesignerActionMethodItem(this, "OpenCL", "On-line RadDock Code Library projects", "Learning", "Open on-line Code Library projects"));
            items.Add(new DesignerActionMethodItem(this, "OpenSupportForum", "On-line RadDock support forum", "Learning", "Open on-line support forum"));

            //Search header and property
            items.Add(new DesignerActionHeaderItem("Search www.vendor.example for:", "Learning"));
            // Binds to the SearchString property by name, so text typed in the panel is stored
            // there and read by OpenSearch.
            items.Add(new DesignerActionPropertyItem("SearchString", "", "Learning", ""));
            items.Add(new DesignerActionMethodItem(this, "OpenSearch", "Search", "Learning", "Open on-line vendor search"));

			return items;
		}

        public void AddTabbedDocument()
        {
            // A null control makes AddTabbedDocument create a new DocumentPane.
            designer.AddTabbedDocument(this.site.DockingManager, null, typeof(DocumentPane));
        }

        public void DockLeft()
        {
            // Passing null makes CreateDockable create a new DockPanel and dock it on the left;
            // the next three methods differ only in position.
            designer.CreateDockable(this.site.DockingManager, DockPosition.Left, null, typeof(DockPanel));
        }

        public void DockTop()
        {
            designer.CreateDockable(this.site.DockingManager, DockPosition.Top, null, typeof(DockPanel));
        }

        public void DockRight()
        {
            designer.CreateDockable(this.site.DockingManager, DockPosition.Right, null, typeof(DockPanel));
        }

        public void DockBottom()
        {
            designer.CreateDockable(this.site.DockingManager, DockPosition.Bottom, null, typeof(DockPanel));
        }

        public void DockLeftToSelected()
        {
        }

        public void DockTopToSelected()
        {
        }

        public void DockRightToSelected()
        {
        }

        public void DockBottomToSelected()
        {
        }

        public void AdvancedLayout()
        {
            // The dialog is shown modally and disposed when it closes. It receives the designer
            // host and the manager of the designer's site.
            using (DockingDesignerForm designer = new DockingDesignerForm(this.host, (DockingManager)(this.designer.Component as IDockingSite).DockingManager))
            {
                designer.ShowDialog();
            }
        }
        
        #region Help Links

        protected virtual void OpenHelp()
        {
            Cursor oldCursor = Cursor.Current;
            try
            {
                // A wait cursor is shown while Process.Start hands the address to the system. The
                // finally block restores the previous cursor even if starting fails.
                Cursor.Current = Cursors.WaitCursor;
                Process.Start(string.Format("http://www.vendor.example/help/WinForms/HTML/"));
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        protected virtual void OpenKB()
        {
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string control = this.designer.Component.GetType().Name;
                Process.Start(string.Format("http://www.vendor.example/support/winforms/kb/{0}/", control));
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        protected virtual void OpenSupportForum()
        {

            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Process.Start("http://www.vendor.example/community/forums/allthreads/b312H-bkb.aspx");

            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        protected virtual void OpenCL()
        {
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Process.Start("http://www.vendor.example/community/code-library/downloads/b312H-bbh.aspx");

            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        public virtual string SearchString
        {
            get
            {
                // Both branches return the stored value unchanged.
                return this.searchString == "" ? "" : this.searchString;
            }
            set
            {
                Cursor oldCursor = Cursor.Current;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                }
                finally
                {
                    Cursor.Current = oldCursor;
                    // The value is stored in the finally block, after the previous cursor is
                    // restored.
                    this.searchString = value;
                }
            }
        }

        protected virtual void OpenSearch()
        {
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The search text is escaped with Uri.EscapeDataString, so "dock panel" becomes
                // "dock%20panel"; a null text becomes an empty query.
                Process.Start(String.Format("http://search.vendor.example/search?q={0}&btnG.x=0&btnG.y=0&btnG=Search&filter=0&output=xml_no_dtd&sort=date%3AD%3AL%3Ad1&client=vendor&oe=UTF-8&ie=UTF-8&proxystylesheet=vendor", Uri.EscapeDataString(this.SearchString ?? string.Empty)));
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        #endregion
    }


}
