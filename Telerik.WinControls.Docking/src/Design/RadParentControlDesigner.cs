/*
 * Base parent-control designer that caches the selection, component change, UI and designer host
 * services in Initialize and exposes them to derived designers. It subscribes empty virtual
 * handlers to the component add, remove and change events and to selection changes, so subclasses
 * react by overriding those handlers instead of wiring events. Dispose unsubscribes the same set.
 * The designer also turns off the grid and offers helpers that draw a dashed border, a selection
 * border and the control's name as a watermark.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Telerik.WinControls.Docking.Design
{
    internal class RadParentControlDesigner : ParentControlDesigner
    {
        private IComponentChangeService componentChangeService;
        private ISelectionService selectionService;
        private IUIService uiService;
		private IDesignerHost designerHost;

        public RadParentControlDesigner()
        {
        }

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);

            this.selectionService = (ISelectionService)this.GetService(typeof(ISelectionService));
            if (this.selectionService != null)
            {
                // The selection service may be missing, so it is null-checked both here and in
                // Dispose. The component change service has no such check and must be available.
                this.selectionService.SelectionChanged += new EventHandler(OnSelectionChanged);
            }

            this.componentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			this.designerHost = (IDesignerHost)this.GetService(typeof(IDesignerHost));
            uiService = (IUIService)this.GetService(typeof(IUIService));

            this.componentChangeService.ComponentRemoving += new ComponentEventHandler(this.ComponentRemovingHandler);
            this.componentChangeService.ComponentRemoved += new ComponentEventHandler(this.ComponentRemovedHandler);
            this.componentChangeService.ComponentAdding += new ComponentEventHandler(this.ComponentAddingHandler);
            this.componentChangeService.ComponentAdded += new ComponentEventHandler(this.ComponentAddedHandler);
            this.componentChangeService.ComponentChanging += new ComponentChangingEventHandler(this.ComponentChangingHandler);
            this.componentChangeService.ComponentChanged += new ComponentChangedEventHandler(this.ComponentChangedHandler);
        }

        protected override void Dispose(bool disposing)
        {
            // Clean up anything the parent didn't do

            ISelectionService service = (ISelectionService)this.GetService(typeof(ISelectionService));


            // Removing with a new delegate works because delegate equality compares the target and
            // the method, so these match the handlers added in Initialize.
            this.componentChangeService.ComponentRemoving -= new ComponentEventHandler(this.ComponentRemovingHandler);
            this.componentChangeService.ComponentRemoved -= new ComponentEventHandler(this.ComponentRemovedHandler);
            this.componentChangeService.ComponentAdding -= new ComponentEventHandler(this.ComponentAddingHandler);
            this.componentChangeService.ComponentAdded -= new ComponentEventHandler(this.ComponentAddedHandler);
            this.componentChangeService.ComponentChanging -= new ComponentChangingEventHandler(this.ComponentChangingHandler);
            this.componentChangeService.ComponentChanged -= new ComponentChangedEventHandler(this.ComponentChangedHandler);

            if (this.selectionService != null)
            {
                this.selectionService.SelectionChanged -= new EventHandler(OnSelectionChanged);
            }


            base.Dispose(disposing);
        }

        
        
        // Event support
        protected virtual void ComponentRemovedHandler(object sender, ComponentEventArgs e)
        {
        }
        protected virtual void ComponentRemovingHandler(object sender, ComponentEventArgs e)
        {
        }
        protected virtual void ComponentAddedHandler(object sender, ComponentEventArgs e)
        {
        }
        protected virtual void ComponentAddingHandler(object sender, ComponentEventArgs e)
        {
        }
        protected virtual void ComponentChangingHandler(object sender, ComponentChangingEventArgs e)
        {
        }
        protected virtual void ComponentChangedHandler(object sender, ComponentChangedEventArgs e)
        {
        }

        protected virtual void OnSelectionChanged(object sender, EventArgs e)
        {
        }

        
        

        /// <summary>
        /// The getter always returns false, so no grid is drawn whatever value the setter passes to
        /// the base.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        protected override bool DrawGrid
        {
            get
            {
                return false;
            }
            set
            {
                base.DrawGrid = value;
            }
        }


        internal IComponentChangeService ComponentChangeService
        {
            get
            {
                return componentChangeService;
            }
        }

        internal ISelectionService SelectionService
        {
            get
            {
                return selectionService;
            }
        }

        internal IUIService UiService
        {
            get
            {
                return uiService;
            }
        }

		internal IDesignerHost DesignerHost
		{
			get
			{
				return designerHost;
			}
		}

        protected void DrawBorder(Graphics graphics)
        {
            Color penColor;
            Control ctrl = this.Control;
            Rectangle rect = ctrl.ClientRectangle;

            //Brightness: 0 to 1(0 is black dark, 1 is white bright)
            if (ctrl.BackColor.GetBrightness() < 0.5)
            {
                penColor = Color.White;
            }
            else
            {
                penColor = Color.Black;
            }
            using (Pen pen = new Pen(penColor))
            {
                pen.DashStyle = DashStyle.Dash;
                // Width and height are reduced by one because DrawRectangle covers one pixel past
                // the given size on the right and bottom. Without this the outline would fall
                // outside the client area.
                rect.Width -= 1;
                rect.Height -= 1;
                graphics.DrawRectangle(pen, rect);
            } 
        }


        /// <summary>
        /// Draws the dashed rectangle again in the back color, four pixels inside the client area
        /// like DrawSelectedBorder, then invalidates the control so it repaints fully.
        /// </summary>
        protected void EraseBorder()
        {
            Control ctrl = this.Control;
            Rectangle rect = ctrl.ClientRectangle;

            // CreateGraphics paints outside a paint cycle, so the stroke does not survive the next
            // repaint. The Graphics and the pen are disposed by hand below.
            Graphics graphics = ctrl.CreateGraphics();
            Pen pen = new Pen(ctrl.BackColor);
            pen.DashStyle = DashStyle.Dash;
            rect.Inflate(-4, -4);
            graphics.DrawRectangle(pen, rect);
            pen.Dispose();
            graphics.Dispose();
            
            ctrl.Invalidate();
        }

        
        protected void DrawSelectedBorder()
        {
            Control ctrl = this.Control;
            Rectangle rect = ctrl.ClientRectangle;

            using (Graphics graphics = ctrl.CreateGraphics())
            {
                Color penColor;
                //Brightness: 0 to 1(0 is black dark, 1 is white bright)
                if (ctrl.BackColor.GetBrightness() < 0.5)
                {
                    penColor = ControlPaint.Light(ctrl.BackColor);
                }
                else
                {
                    penColor = ControlPaint.Dark(ctrl.BackColor);
                }

                using (Pen pen = new Pen(penColor))
                {
                    pen.DashStyle = DashStyle.Dash;
                    // Inflating by -4 pulls each edge in four pixels. For example, a 100 by 60
                    // client area gives a rectangle at (4,4) of 92 by 52.
                    rect.Inflate(-4, -4);
                    graphics.DrawRectangle(pen, rect);
                }
            }
        }


        protected void DrawWaterMark(Graphics g)
        {
            Control ctrl = this.Control;
            Rectangle r = ctrl.ClientRectangle;

            string objName = ctrl.Name;
            using (Font f = new Font("Arial", 8))
            {
                SizeF objNameSize = g.MeasureString(objName, f);
                // The name is centered horizontally from its measured width and starts at half the
                // height, so its top edge sits on the vertical middle. For example, on a 200 wide
                // control, a 60 wide name starts at x 70.
                int xLoc = r.Width / 2 - (int)objNameSize.Width / 2;
                int yLoc = r.Height / 2;

                TextRenderer.DrawText(g, objName, f, new Point(xLoc, yLoc), Color.Black, TextFormatFlags.Default);
            }
        }


    }
}
