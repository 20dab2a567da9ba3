/*
 * Provides design-time behavior for a DockSite placed inside a DockingManager: it draws a dashed
 * border, turns mouse clicks into tab activation and component selection, and keeps one splitter
 * glyph per site splitter on its own adorner. Adding or removing a dockable component is wrapped
 * in change notifications on the manager's PrimarySite property. The "changing" handler records
 * the component, and the "changed" handler acts on that recorded component. Smart-tag commands
 * reach CreateDockable and AddTabbedDocument, which each run inside one designer transaction.
 * DockSiteBehavior handles a splitter drag: mouse down records the start coordinate, mouse move
 * draws a halftone bar, and mouse up resizes the left node and asks the designer to rebuild its
 * glyphs.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;

namespace Telerik.WinControls.Docking.Design
{
	internal class DockSiteDesigner : RadParentControlDesigner
	{
        /// <summary>
        /// Win32 message identifiers that WndProc checks.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_WINDOWPOSCHANGED = 0x0047;

        private Point point;
        /// <summary>
        /// The designed site, set in Initialize.
        /// </summary>
        private DockSite dockSite;
        private Panel dockPanel;
        /// <summary>
        /// The parent DockingManager. It stays null when the site has no parent at initialization
        /// or its parent is another type, and a null manager turns off border painting and the
        /// PrimarySite change notifications.
        /// </summary>
        private DockingManager manager;
        private DesignerActionListCollection actionLists;
        /// <summary>
        /// Holds the splitter glyphs. It is created in OnCreateHandle, so it is null until then.
        /// </summary>
        private System.Windows.Forms.Design.Behavior.Adorner siteAdorner;
        private IDockable selectedDockable;
        /// <summary>
        /// The control found under the cursor on the last left-button down; the button-up branch of
        /// WndProc reads it to decide what to select.
        /// </summary>
        private Control hitTestControl = null;

		public DockSiteDesigner()
			: base()
		{
            this.point = Point.Empty;
            this.EnableDragDrop(false);
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

            // Any component other than a DockSite is rejected with an exception.
            if (!(component is DockSite))
            {
                throw new ArgumentException("The designed component is not of the right type", "IComponent component");
            }
            else
            {
                this.dockSite = (DockSite)component;

                // The manager link and the PostLayout subscription are made only when the site
                // already has a parent. After each layout, the splitter glyphs are rebuilt to
                // match the new splitter positions.
                if (this.dockSite != null && this.dockSite.Parent != null)
                {
                    this.manager = this.dockSite.Parent as DockingManager;
                    this.dockSite.PostLayout += new EventHandler(dockSite_Layout);
                }
            }
		}

        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);

            if (this.manager == null)
            {
                return;
            }

            Pen borderPen = new Pen(Color.Red);
            borderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // DrawRectangle covers one pixel more than the width and height it is given, so
            // subtracting 1 keeps the outline inside the client area. For a 200x100 area, the
            // rectangle 0,0,199,99 touches pixels 0 through 199 across.
            Rectangle borderBounds = new Rectangle(this.manager.ClientRectangle.X, this.manager.ClientRectangle.Y,
                                                   this.manager.ClientRectangle.Width - 1, this.manager.ClientRectangle.Height - 1);

            pe.Graphics.DrawRectangle(borderPen, borderBounds);
            borderPen.Dispose();
        }

    	protected override void Dispose(bool disposing)
		{
			// The adorner is removed from the behavior service so its splitter glyphs are no
			// longer drawn or hit-tested after this designer is disposed.
			if( disposing && siteAdorner != null )
			{
				System.Windows.Forms.Design.Behavior.BehaviorService behaviorService = this.BehaviorService;
				if( behaviorService != null )
				{
					behaviorService.Adorners.Remove(this.siteAdorner);
				}
			}

            this.dockSite.PostLayout -= new EventHandler(dockSite_Layout);

            base.Dispose (disposing);
		}

        protected override void OnDragDrop(DragEventArgs de)
        {
            // Whatever is dropped, a new DockPanel is created through the designer host, so it
            // becomes a sited component, and it is docked on the left of this site.
            de.Effect = DragDropEffects.None;

            DockPanel panel = (DockPanel)DesignerHost.CreateComponent(typeof(DockPanel));

            (this.Component as DockSite).SetDock(panel, DockPosition.Left);

        }

        /// <summary>
        /// The events are handled in pairs: the removing and adding handlers record the component
        /// and raise ComponentChanging, and the removed and added handlers both finish through
        /// SiteChangedComponents.
        /// </summary>
        protected override void ComponentRemovedHandler(object sender, ComponentEventArgs e)
		{
            this.SiteChangedComponents(e);
		}

		protected override void ComponentRemovingHandler(object sender, ComponentEventArgs e)
		{
            this.SiteChangingComponents(e);
		}

		protected override void ComponentAddingHandler(object sender, ComponentEventArgs e)
		{
            this.SiteChangingComponents(e);
		}

		protected override void ComponentAddedHandler(object sender, ComponentEventArgs e)
		{
            this.SiteChangedComponents(e);
		}

		protected override void ComponentChangedHandler(object sender, ComponentChangedEventArgs e)
		{
			// A component that is not a Control gives null to Contains, which returns false. So
			// only the site itself or one of its direct child controls triggers a splitter
			// rebuild.
			if(this.dockSite == e.Component || this.dockSite.Controls.Contains(e.Component as Control))
			{
				this.RecreateSplitters();
			}
		}

		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties (properties);

            // These properties are removed from what the property grid shows for the site.
            properties.Remove("Dock");
            properties.Remove("AllowDrop");
			properties.Remove("Anchor");
			properties.Remove("UseWaitCursor");
            properties.Remove("Visible");
		}

        protected override void OnCreateHandle()
		{
			base.OnCreateHandle();
			// RecreateSplitters does nothing while siteAdorner is null, so the glyphs are first
			// built here, right after the adorner is registered.
			this.siteAdorner = new System.Windows.Forms.Design.Behavior.Adorner();
			this.BehaviorService.Adorners.Add(this.siteAdorner);
			this.RecreateSplitters();
		}

		protected override void WndProc(ref Message m)
		{
            // Button down only records the hit control and may switch tabs; the selection changes
            // on button up.
            if (m.Msg == WM_LBUTTONDOWN)
            {
                WmProccessActivate();
            }
            if (m.Msg == WM_LBUTTONUP)
            {
                IComponent[] components = new IComponent[1];
                
                if (this.hitTestControl != null)
                {
                    // For a DockPanel or DocumentPane, the active element of its layout list is
                    // selected. Any other hit control, or no hit at all, selects the manager.
                    if (this.hitTestControl is DockPanel || this.hitTestControl is DocumentPane)
                    {
                        components[0] = ((ILayoutPresenter)this.hitTestControl).LayoutList.ActiveElement as IComponent;
                    }
                    else
                    {
                        components[0] = this.manager;
                    }
                }
                else
                {
                    components[0] = this.manager;
                }
                
                // The selection is set only when the chosen component is not already selected, so
                // clicking an item that is part of a multi-selection leaves that selection intact.
                if (components[0] != null && !this.SelectionService.GetComponentSelected(components[0]))
                {
                    this.SelectionService.SetSelectedComponents(components);
                }
            }
            if (m.Msg == WM_WINDOWPOSCHANGED)
            {
                // Repaints the site after its position or size changes, so the adornment border is
                // redrawn at the new bounds.
                if(this.Control != null) this.Control.Invalidate();
            }
			base.WndProc (ref m);
		}

		protected void SiteChangingComponents(ComponentEventArgs e)
		{
			// Only IDockable components are recorded. The cast to Panel gives null for a dockable
			// that is not a Panel.
			IDockable panel = e.Component as IDockable;
			if(panel != null && this.manager != null)
			{
				this.dockPanel = panel as Panel;
                // Raising ComponentChanging on the manager's PrimarySite property lets undo and
                // serialization record the site before it changes.
                this.RaiseComponentChanging(TypeDescriptor.GetProperties(this.manager)["PrimarySite"]);
			}
		}

        protected void SiteChangedComponents(ComponentEventArgs e)
        {
            // Acts only on the component recorded by SiteChangingComponents, and not while the
            // site is being disposed. This runs for both the added and removed events. The
            // recorded reference is then cleared, so a later event for another component is
            // ignored.
            if (e.Component == this.dockPanel && this.manager != null && !dockSite.Disposing)
            {
                this.dockSite.Remove(this.dockPanel as IDockable);
                this.RaiseComponentChanged(TypeDescriptor.GetProperties(this.manager)["PrimarySite"], null, null);
                this.dockPanel = null;
            }
        }

		protected virtual void WmProccessActivate()
		{
			// MousePosition is in screen coordinates; it is converted to the hit control's client
			// coordinates for each tab test.
			Point cursorLocaton = System.Windows.Forms.Control.MousePosition;
			Control control = TelerikHelper.ControlAtPoint(cursorLocaton);

			this.hitTestControl = control;
		
			if (control != null)
			{
				
				if (control is DockPresenterControl)
				{
					DockPresenterElement element = ((DockPresenterControl)control).DockPresenterElement;		
					
                    // Every tab is tested, so if several report a hit, the last one becomes the
                    // selected tab.
                    foreach (Telerik.WinControls.UI.TabItem item in element.TabStripElement.Items)
                    {

                        if (((RadElement)item).HitTest(control.PointToClient(cursorLocaton)))
                        {
                            element.TabStripElement.SelectedTab = item;
                        }
                    }
				}
				else if (control is DocumentPresenterControl)
				{
					DocumentPresenterElement element = ((DocumentPresenterControl)control).DocumentPresenterElement;
					
                    foreach (Telerik.WinControls.UI.TabItem item in element.TabStripElement.Items)
                    {

                        if (((RadElement)item).HitTest(control.PointToClient(cursorLocaton)))
                        {
                            element.TabStripElement.SelectedTab = item;
                        }
                    }
				}
			}
		}

        internal virtual void RecreateSplitters()
        {
            DockSite site = (DockSite)Control;
            if (this.siteAdorner != null)
            {
                this.siteAdorner.Glyphs.Clear();
                // Old glyphs are cleared first, so none refers to a splitter from an earlier
                // layout. Then one glyph is added per splitter; for example, three splitters give
                // three glyphs.
                for (int i = 0; i < site.Splitters.Count; i++)
                {
                    this.siteAdorner.Glyphs.Add(new DockSiteSplitterGlyph(this.BehaviorService, Control, site.Splitters[i], this.siteAdorner, this));
                }
            }
        }

        private void dockSite_Layout(object sender, System.EventArgs e)
        {
            this.RecreateSplitters();
        }

        #region IDocking Actions

        private void BuildActionLists()
        {
            this.actionLists = new DesignerActionListCollection();
            // The manager designer builds its own list of the same type, passing this site
            // designer.
            this.actionLists.Add(new DockingSiteActionList(this.dockSite, this));
        }

        internal void CreateDockable(IDockManager manager, DockPosition position, IDockable control, Type dockableType)
        {
            // The transaction groups creating, docking and selecting into one undoable step named
            // "New IDockable".
            DesignerTransaction transaction = DesignerHost.CreateTransaction("New IDockable");

            try
            {
                IDockingSite site = manager.PrimarySite;
                if (site != null)
                {
                    // The changing and changed notifications on the site's Controls property wrap
                    // the docking, so serialization and undo record the new child.
                    ComponentChangeService.OnComponentChanging(manager.PrimarySite, TypeDescriptor.GetProperties(manager.PrimarySite)["Controls"]);

                    // A caller may pass an existing dockable. When it is null, a new component of
                    // dockableType is created and its designer's InitializeNewComponent is run.
                    if (control == null)
                    {
                        control = (IDockable)DesignerHost.CreateComponent(dockableType);
                        ((ComponentDesigner)DesignerHost.GetDesigner(control as IComponent)).InitializeNewComponent(null);
                    }

                    manager.PrimarySite.SetDock(control, position);

                    ComponentChangeService.OnComponentChanged(manager.PrimarySite, TypeDescriptor.GetProperties(manager.PrimarySite)["Controls"], null, null);
                }

                // The dockable replaces the current selection, even when the site was null and
                // nothing was docked.
                SelectionService.SetSelectedComponents(new object[] { control }, SelectionTypes.Replace);
                transaction.Commit();
            }
            catch
            {
                // Cancels when a step throws, so the transaction closes without keeping a partial change.
                transaction.Cancel();
                throw;
            }
        }

        /// <summary>
        /// Works like CreateDockable but places the dockable as a document. The PrimarySite is cast
        /// to DockSite, and the result of that cast is used directly.
        /// </summary>
        internal void AddTabbedDocument(IDockManager manager, IDockable control, Type dockableType)
        {

            DesignerTransaction transaction = DesignerHost.CreateTransaction("New IDockable");

            try
            {
                IDockingSite site = manager.PrimarySite;
                if (site != null)
                {
                    ComponentChangeService.OnComponentChanging(manager.PrimarySite, TypeDescriptor.GetProperties(manager.PrimarySite)["Controls"]);

                    if (control == null)
                    {
                        control = (IDockable)DesignerHost.CreateComponent(dockableType);
                        ((ComponentDesigner)DesignerHost.GetDesigner(control as IComponent)).InitializeNewComponent(null);
                    }
                    (manager.PrimarySite as DockSite).SetDocument(control);

                    ComponentChangeService.OnComponentChanged(manager.PrimarySite, TypeDescriptor.GetProperties(manager.PrimarySite)["Controls"], null, null);
                }

                SelectionService.SetSelectedComponents(new object[] { control }, SelectionTypes.Replace);
                transaction.Commit();
            }
            catch
            {
                transaction.Cancel();
                throw;
            }
        }

        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            ISelectionService selSvc = (ISelectionService)
                this.GetService(typeof(ISelectionService));

            if (selSvc != null)
            {
                ICollection selectedComponents = this.SelectionService.GetSelectedComponents();

                foreach (object o in selectedComponents)
                {
                    // The first selected dockable whose parent is this site becomes Selected, and
                    // the loop stops. The null assignments for the other items are ignored by the
                    // Selected setter, so the previous value stays.
                    IDockable component = o as IDockable;
                    if (component != null && (component as Control).Parent == this.dockSite)
                    {
                        this.Selected = component;
                        break;
                        
                    }
                    else
                    {
                        this.Selected = null;
                    }
                }

            }
        }
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The list is built on the first request and reused after that.
                if (actionLists == null)
                {
                    this.BuildActionLists();
                }
                return this.actionLists;
            }
        }

        public override ICollection AssociatedComponents
        {
            get
            {
                // Returning the site's child controls makes the designer treat them as belonging
                // to the site, for example when the site is copied or deleted.
                ArrayList list = new ArrayList();               
                foreach (Control control in this.dockSite.Controls)
                {
                    list.Add(control);
                }
                return list;
            }
        }

        /// <summary>
        ///  Disallow lassoing.
        /// </summary>
        protected override bool AllowControlLasso
        {
            get
            {
                return false;
            }
        }
        #endregion
        internal IDockable Selected
        {
            get
            {
                return this.selectedDockable;
            }
            set
            {
                // A null value is ignored, so Selected only ever changes from one dockable to
                // another.
                if (value != null)
                {
                    this.selectedDockable = value;
                }
            }
        }
    }

    /// <summary>
    /// The mouse behavior that splitter glyphs use: it tracks a splitter drag in the site's client
    /// coordinates and applies the result when the button is released.
    /// </summary>
    internal class DockSiteBehavior : System.Windows.Forms.Design.Behavior.Behavior
    {
        private System.Windows.Forms.Design.Behavior.BehaviorService behaviorService;
        private System.Windows.Forms.Control control;
        private System.Windows.Forms.Design.Behavior.Adorner siteAdorner;
        /// <summary>
        /// The coordinate along the splitter's moving axis at mouse down.
        /// </summary>
        private int beginSplitterDistance;
        /// <summary>
        /// -1 means no halftone bar is currently drawn.
        /// </summary>
        private int lastSplitterDistance = -1;
		/// <summary>
		/// -1 means no drag has recorded a position yet; UpdateBoundsFromSplitter then skips
		/// resizing.
		/// </summary>
		private int splitterDistance = -1;
        private bool resizing = false;
        private DockSiteSplitterGlyph activeGlyph;
        private DockSite.Splitter activeSplitter;
        public DockSiteBehavior(System.Windows.Forms.Design.Behavior.BehaviorService behaviorService, System.Windows.Forms.Design.Behavior.Adorner siteAdorner, System.Windows.Forms.Control control, DockSiteDesigner designer)
        {
            this.behaviorService = behaviorService;
            this.siteAdorner = siteAdorner;
            this.control = control;
            this.designer = designer;
        }

        public override bool OnMouseDown(System.Windows.Forms.Design.Behavior.Glyph g, System.Windows.Forms.MouseButtons button, System.Drawing.Point mouseLoc)
        {
            // Every other adorner is disabled so its glyphs do not react during the drag;
            // OnMouseUp enables them again.
            foreach(System.Windows.Forms.Design.Behavior.Adorner adorner in this.behaviorService.Adorners)
            {
                if(this.siteAdorner != null && adorner.Equals(this.siteAdorner))
                {
                    continue;
                }

                adorner.Enabled = false;
            }
            // Pushing the glyph's behavior as capture routes later mouse events here until
            // OnMouseUp pops it.
            this.behaviorService.PushCaptureBehavior(g.Behavior);
            this.activeGlyph = g as DockSiteSplitterGlyph;
            System.Drawing.Point  clientPoint;
            if (button == System.Windows.Forms.MouseButtons.Left && this.activeGlyph != null)
            {
                this.activeSplitter = this.activeGlyph.Splitter;
				// mouseLoc is in adorner window coordinates, so it is converted to screen and then
				// to site client coordinates. A vertical splitter moves along X, and a horizontal
				// one along Y.
				clientPoint = this.control.PointToClient(this.behaviorService.AdornerWindowPointToScreen(mouseLoc));
				if (this.activeGlyph.Splitter.Orientation == System.Windows.Forms.Orientation.Vertical)
				{
					this.beginSplitterDistance = clientPoint.X;
				}
				else
				{
					this.beginSplitterDistance = clientPoint.Y;
				}
				this.splitterDistance = this.beginSplitterDistance;
            }
            // This is set for any button, but the resize on mouse up also needs an active glyph.
            this.resizing = true;
            return base.OnMouseDown(g, button, mouseLoc);
        }
        private DockSiteDesigner designer;

        public override bool OnMouseMove(System.Windows.Forms.Design.Behavior.Glyph g, System.Windows.Forms.MouseButtons button, System.Drawing.Point mouseLoc)
        {
            if (button == System.Windows.Forms.MouseButtons.Left && this.activeGlyph != null)
            {
				int val = 0;
				System.Drawing.Point clientPoint = this.control.PointToClient(this.behaviorService.AdornerWindowPointToScreen(mouseLoc));
				if (this.activeGlyph.Splitter.Orientation == System.Windows.Forms.Orientation.Vertical)
				{
					val = clientPoint.X;
				}
				else
				{
					val = clientPoint.Y;
				}
                // The expression equals val, so the distance follows the pointer. With a start of
                // 100 and the pointer at 130, the bar is drawn at 130.
                this.splitterDistance = this.beginSplitterDistance + (val - (this.beginSplitterDistance));
                this.DrawSplitBar(this.activeGlyph);
            }
            return base.OnMouseMove(g, button, mouseLoc);
        }

        public override bool OnMouseUp(System.Windows.Forms.Design.Behavior.Glyph g, System.Windows.Forms.MouseButtons button)
        {
            foreach(System.Windows.Forms.Design.Behavior.Adorner adorner in this.behaviorService.Adorners)
            {
                if(this.siteAdorner != null && adorner.Equals(this.siteAdorner))
                {
                    continue;
                }

                adorner.Enabled = true;
            }
            // The node is resized before the splitter rectangle is moved. resizing is cleared
            // before DrawSplitBar, so that call only removes the last bar and draws no new one.
            if (resizing && this.activeGlyph != null)
            {
                this.UpdateBoundsFromSplitter(this.activeGlyph);
                DockSite.Splitter resizedSplitter = this.activeGlyph.Splitter;
                resizedSplitter.Rectangle = this.CalcSplitRectangle(this.splitterDistance, this.activeGlyph.Splitter);
                this.activeGlyph.Splitter = resizedSplitter;
                resizing = false;
                this.DrawSplitBar(this.activeGlyph);
                this.behaviorService.PopBehavior(this.activeGlyph.Behavior);
            }
            // Layout has moved the splitters, so the glyphs are rebuilt, the selection frame is
            // synced again and the adorner is repainted.
            this.designer.RecreateSplitters();
            this.behaviorService.SyncSelection();
            this.siteAdorner.Invalidate();

            return base.OnMouseUp(g, button);
        }

        /// <summary>
        /// Drawing at lastSplitterDistance removes the previous bar. A new bar is drawn and
        /// remembered only while resizing.
        /// </summary>
        private void DrawSplitBar(DockSiteSplitterGlyph activeGlyph)
        {
            //remove the last split bar if there is one
            if (this.lastSplitterDistance != -1)
            {
                TelerikPaintHelper.DrawHalftoneLine(activeGlyph.Canvas, this.CalcSplitRectangle(this.lastSplitterDistance, this.activeGlyph.Splitter));
            }
            //check to see we really need a split bar first...
            if (resizing)
            {
                TelerikPaintHelper.DrawHalftoneLine(activeGlyph.Canvas, this.CalcSplitRectangle(this.splitterDistance, this.activeGlyph.Splitter));
                this.lastSplitterDistance = this.splitterDistance;
            }
            else
            {
                //we aren't resizing so we don't track the last splitter distance
                //to we set it to an invalid value...
                this.lastSplitterDistance = -1;
            }
        }


        private void UpdateBoundsFromSplitter(DockSiteSplitterGlyph activeGlyph)
        {
            // Nothing changes when no drag was recorded or when the splitter ended where it
            // started.
            if(this.splitterDistance == -1 || this.beginSplitterDistance == this.splitterDistance) return;

			// The left node's preferred size grows by how far the splitter moved. With a height of
			// 200, a start of 150 and an end of 180, the new height is 200 - (150 - 180) = 230. A
			// vertical splitter changes the width the same way.
			if(this.activeGlyph.Splitter.Orientation == System.Windows.Forms.Orientation.Horizontal)
			{
				this.activeGlyph.Splitter.SplitNode.Left.Value.PreferredDockSize = new Size(this.activeGlyph.Splitter.SplitNode.Left.Value.PreferredDockSize.Width, this.activeGlyph.Splitter.SplitNode.Left.Value.PreferredDockSize.Height - (this.beginSplitterDistance - this.splitterDistance)); ;
			}
			else
			{
				this.activeGlyph.Splitter.SplitNode.Left.Value.PreferredDockSize = new Size(this.activeGlyph.Splitter.SplitNode.Left.Value.PreferredDockSize.Width - (this.beginSplitterDistance - this.splitterDistance), this.activeGlyph.Splitter.SplitNode.Left.Value.PreferredDockSize.Height); ;
			}

			((DockLayout)this.control.LayoutEngine).SplitNode = this.activeGlyph.Splitter.SplitNode.Left;
            // The layout engine was just pointed at the resized node, and this layout pass applies
            // its new preferred size.
            this.control.PerformLayout();
        }

        /// <summary>
        /// Returns a bar 4 pixels thick at the given distance, spanning the splitter's length. For
        /// example, distance 120 on a vertical splitter at (100, 0, 4, 300) gives (120, 0, 4, 300).
        /// </summary>
        private Rectangle CalcSplitRectangle(int splitterDistance, DockSite.Splitter splitter)
        {
            if (splitter.Orientation == System.Windows.Forms.Orientation.Vertical)
            {
                return new Rectangle(splitterDistance, splitter.Rectangle.Top, 4, splitter.Rectangle.Height);
            }
            else
            {
                return new Rectangle(splitter.Rectangle.Left, splitterDistance, splitter.Rectangle.Width, 4);
            }
        }
    }
}
