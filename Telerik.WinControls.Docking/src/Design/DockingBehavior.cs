/*
 * Drives the dragging of a docked pane on the design surface. A mouse down on a
 * DockingBehaviorGlyph disables every other adorner, pushes the glyph's behavior for capture,
 * selects the pane's active element or the site control, and records the start point and the
 * pane's screen rectangle. Mouse moves become a real drag once the system drag size is passed, and
 * then move a topmost outline window showing the pane's image. Mouse up re-enables the adorners
 * and pops the behavior. Points are in the owner control's client coordinates, and rectangles are
 * in screen coordinates.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Telerik.WinControls.Docking.Design
{
	internal class DockingBehavior : Behavior
	{
		private BehaviorService behaviorService;
		/// <summary>
		/// The control whose client coordinates are used for all mouse points.
		/// </summary>
		private Control control;
		/// <summary>
		/// The one adorner left enabled during a drag. All others are disabled between mouse down
		/// and mouse up.
		/// </summary>
		private Adorner siteAdorner;
		private Bitmap dragImage;
		private DockingBehaviorGlyph activeGlyph;
		/// <summary>
		/// Null when the glyph belongs to the site rather than to a pane. In that case no drag
		/// image or outline is prepared, and the site control is selected instead.
		/// </summary>
		private ILayoutPresenter presenterControl;
		private DockSiteDesigner designer;
        private Point lastDragPoint = Point.Empty;
        private Point dragPoint = Point.Empty;
        private Point beginDragPoint = Point.Empty;  

        /// <summary>
        /// Becomes true once the mouse has moved at least the system drag size from the start
        /// point, and stays true for the rest of the gesture. Mouse down resets it.
        /// </summary>
        protected bool isRealDrag = false;
        private Point initialMousePosition = Point.Empty;
        /// <summary>
        /// Screen rectangle of the pane when the drag began. Every drag rectangle is this one
        /// offset by the mouse movement.
        /// </summary>
        protected Rectangle initialDragRectangle = Rectangle.Empty;
        protected Rectangle previousDragRectangle = Rectangle.Empty;
        protected Rectangle currentDragRectangle = Rectangle.Empty;

        protected IDraggable draggedInstance = null;

        /// <summary>
        /// Created lazily and reused across drags.
        /// </summary>
        private RadShimControl outlineForm = null;
		
		public DockingBehavior(BehaviorService behaviorService, Adorner siteAdorner, Control control, DockSiteDesigner designer, ILayoutPresenter presenterControl)
		{
			this.behaviorService = behaviorService;
			this.siteAdorner = siteAdorner;
			this.control = control;
			this.designer = designer;
			this.presenterControl = presenterControl;
		}

		public override bool OnMouseDown(System.Windows.Forms.Design.Behavior.Glyph g, MouseButtons button, Point mouseLoc)
		{
			// Every adorner except the site adorner is disabled so that other glyphs do not react
			// while this behavior holds the mouse.
			foreach (Adorner adorner in behaviorService.Adorners)
			{
				if (siteAdorner != null && adorner.Equals(siteAdorner))
				{
					continue;
				}
				adorner.Enabled = false;
			}
			// Routes further mouse messages to the glyph's behavior for any button. OnMouseUp pops
			// it again.
			this.behaviorService.PushCaptureBehavior(g.Behavior);
			this.activeGlyph = g as DockingBehaviorGlyph;

			
			if ((button == MouseButtons.Left) && (this.activeGlyph != null))
			{
                // The adorner window point is mapped to the screen and then into the owner
                // control's client space. OnMouseMove uses the same mapping, so offsets measured
                // against this point are consistent.
                Point ptOwnerMouseLoc = control.PointToClient(this.behaviorService.AdornerWindowPointToScreen(mouseLoc));
                beginDragPoint = ptOwnerMouseLoc;
                initialMousePosition = ptOwnerMouseLoc;
                isRealDrag = false;
                IComponent[] selectedCompos = new IComponent[1];
                if (this.presenterControl != null)
                {
				    selectedCompos[0] = (IComponent)this.presenterControl.LayoutList.ActiveElement;
                    // The drag image is taken from the owner control over the presenter's bounds
                    // and becomes the outline window's background before any movement.
                    Bitmap oldDragImage = dragImage;
                    dragImage = TelerikPaintHelper.GetControlBmp(control, ((Control)this.presenterControl).Bounds);
                    InitializeOutlineForm(dragImage);
                    if (oldDragImage != null && oldDragImage != dragImage)
                    {
                        oldDragImage.Dispose();
                    }
                    draggedInstance = this.presenterControl.LayoutList.ActiveElement as IDraggable;
                    // The presenter bounds are in the owner control's client space. They are
                    // converted to screen space because DisplayDragRectangle passes rectangles
                    // straight to SetWindowPos.
                    initialDragRectangle = control.RectangleToScreen(((Control)this.presenterControl).Bounds);
                }
                else
                {
                    selectedCompos[0] = this.designer.Control;
                }

                //if the selected components are not already selected, 
				//then select them. 
				if (!this.designer.SelectionService.GetComponentSelected(selectedCompos[0]))
				{
                    this.designer.SelectionService.SetSelectedComponents(selectedCompos);
				}

                // Both tracking rectangles start at the pane's starting place.
                this.previousDragRectangle = this.initialDragRectangle;
                this.currentDragRectangle = this.initialDragRectangle;
			}
            
			return base.OnMouseDown(g, button, mouseLoc);
		}

		public override bool OnMouseMove(System.Windows.Forms.Design.Behavior.Glyph g, MouseButtons button, Point mouseLoc)
		{
			// Moves only matter while the left button is held after a mouse down on a docking
			// glyph.
			if(button == MouseButtons.Left && activeGlyph != null)
			{
                Point prevDragPoint = Point.Empty;

                Point ptOwnerMouseLoc = control.PointToClient(this.behaviorService.AdornerWindowPointToScreen(mouseLoc));
                if ( !this.isRealDrag )
                {
                    // The threshold is checked until it is passed, so small jitter right after the
                    // press shows no outline.
                    IsRealDrag(ptOwnerMouseLoc);
                }

                if (this.isRealDrag)
                {
                    // CalculateDragRectangle stores its result in currentDragRectangle, which is
                    // the value shown on the next line.
                    CalculateDragRectangle(ptOwnerMouseLoc);
                    DisplayDragRectangle(currentDragRectangle);
                    previousDragRectangle = currentDragRectangle;
                }

                prevDragPoint = ptOwnerMouseLoc;
			}			

			return base.OnMouseMove (g, button, mouseLoc);
		}


		public override bool OnMouseUp(System.Windows.Forms.Design.Behavior.Glyph g, MouseButtons button)
		{
			foreach (Adorner adorner in behaviorService.Adorners)
			{
				if (siteAdorner != null && adorner.Equals(siteAdorner))
				{
					continue;
				}
				adorner.Enabled = true;
			}
			if (this.activeGlyph != null)
			{
				this.behaviorService.PopBehavior(activeGlyph.Behavior);
			}
			if (this.outlineForm != null && this.outlineForm.Visible)
			{
				this.outlineForm.Visible = false;
			}

			return base.OnMouseUp(g, button);
		}

        /// <summary>
        /// Creates the outline form and sets the new dragRectangle to be 
        /// placed on the outline form.
        /// </summary>
        /// <param name="dragRectangle"></param>
        private void DisplayDragRectangle(Rectangle dragRectangle)
        {
            // Skips the native call when the outline is already visible at exactly this screen
            // rectangle.
            if (dragRectangle == this.OutlineForm.RectangleToScreen(this.OutlineForm.ClientRectangle) && this.OutlineForm.Visible == true)
            {
                return;
            }
            
            //make sure the outline form is on top
            SafeNativeMethods.SetWindowPos(
                new HandleRef(this, this.OutlineForm.Handle),
                                       NativeMethods.HWND_TOP,
                                       dragRectangle.X,
                                       dragRectangle.Y,
                                       dragRectangle.Width,
                                       dragRectangle.Height,
                                       NativeMethods.SWP_SHOWWINDOW |
                                       NativeMethods.SWP_NOACTIVATE);

            //finally show the outline form
            if ( !this.OutlineForm.Visible )
            {
                this.OutlineForm.Visible = true;
            }

            
        }

        /// <summary>
        /// Calculates the new drag rectangle based on where the mouse event
        /// ocured relative to the origin of the drag operation. 
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        protected virtual Rectangle CalculateDragRectangle(Point mousePosition)
        {
            // Example: the drag starts at (100,50) with the pane at screen (400,300,200,150), and
            // the mouse is now at (130,45). The offsets are 30 and -5, and one extra pixel is
            // added on each axis, so the rectangle becomes (431,296,200,150).
            Rectangle newDragRectangle = this.initialDragRectangle;
            int yOffset = (int)(mousePosition.Y - this.initialMousePosition.Y);
            int xOffset = (int)(mousePosition.X - this.initialMousePosition.X);

            newDragRectangle.Offset( xOffset + 1, yOffset + 1);
            currentDragRectangle = newDragRectangle; 
            return newDragRectangle;
        }

        protected virtual bool IsRealDrag(Point mousePosition)
        {
            if ( !isRealDrag )
            {
                // Either axis alone can start the drag. With a 4 by 4 drag size, a move from
                // (100,50) to (104,51) counts, because the X change reaches the width.
                this.isRealDrag =
                    ( (Math.Abs(mousePosition.X - this.initialMousePosition.X) >= SystemInformation.DragSize.Width) ||
                      (Math.Abs(mousePosition.Y - this.initialMousePosition.Y) >= SystemInformation.DragSize.Height));
            }
            return isRealDrag;
        }

        protected virtual void InitializeOutlineForm(Bitmap image)
        {
            // The outline window is created once, from the first image, and then reused. Later
            // calls only swap its background when a different bitmap is passed, and a null image
            // leaves the current background in place.
            if ( this.outlineForm == null)
            {
                this.outlineForm = TelerikHelper.CreateOutlineForm1(image);
            }
            if ( image != null && (this.outlineForm.BackgroundImage != image) )
            {
                this.outlineForm.BackgroundImage = image;
            }
            
        }

        protected RadShimControl OutlineForm
        {
            get
            {
                // Reading the property creates the outline window on demand, so callers do not
                // have to create it first.
                InitializeOutlineForm(dragImage);
                return outlineForm;
            }
            set { this.outlineForm = value; }
        }

	}
}
