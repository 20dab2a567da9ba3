/*
 * Hit area for dragging a docked pane on the design surface. It covers only the caption of a
 * DockPresenterControl and hands a DockingBehavior, built from the same services, control and
 * presenter, to the behavior service. The glyph draws nothing itself; it only changes the cursor
 * over the caption so that mouse input reaches that behavior.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using System.Drawing;

namespace Telerik.WinControls.Docking.Design
{
	internal class DockingBehaviorGlyph : Glyph
	{
		private Control control;
		private ILayoutPresenter presenter;
		private BehaviorService behaviorSvc;
		
		public DockingBehaviorGlyph(BehaviorService behaviorSvc, Control control, ILayoutPresenter presenter, Adorner siteAdorner, DockSiteDesigner designer)
			: base(new DockingBehavior(behaviorSvc, siteAdorner, control, designer, presenter))
		{
			this.behaviorSvc = behaviorSvc;
			this.control = control;
			this.presenter = presenter;
		}

		public override Rectangle Bounds
		{
			get
			{
				// The presenter's offset inside the control is added to the control's origin in
				// adorner window coordinates, and the size is taken from the caption element, so
				// only the caption bar is a drag handle. Example: control at (10,20), presenter at
				// (5,30) and a caption of 200 by 24 give (15,50,200,24).
				Point cOrigin = behaviorSvc.ControlToAdornerWindow(control);
				Size cSize = control.Size;
				if (this.presenter is DockPresenterControl)
				{
					return new Rectangle(cOrigin.X + ((DockPresenterControl)this.presenter).Bounds.X, 
                        cOrigin.Y + ((DockPresenterControl)this.presenter).Bounds.Y,
						((DockPresenterControl)this.presenter).DockPresenterElement.CaptionElement.Bounds.Width,
						((DockPresenterControl)this.presenter).DockPresenterElement.CaptionElement.Bounds.Height
						);
				}

				// Other presenters get an empty rectangle, so GetHitTest never matches them and no
				// drag starts.
				return Rectangle.Empty;

			}
		}

		/// <summary>
		/// Returning a cursor claims the point for this glyph, while null lets the behavior service
		/// test other glyphs.
		/// </summary>
		public override Cursor GetHitTest(Point p)
		{
			Rectangle bounds = this.Bounds;
			
			if (bounds.Contains(p))
			{
				//handled
				return Cursors.SizeAll;
			}
			
			return null;
		}

		public override void Paint(PaintEventArgs pe)
		{
		}
		
		public ILayoutPresenter LayoutPresenter
		{
			get
			{
				return this.presenter;
			} set 
			{
				this.presenter = value;
			}
		}

		/// <summary>
		/// Gets the mouse pointer's captured control
		/// </summary>
		public Control Canvas
		{
			get { return this.control; }
		}
	}
}
