using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;

namespace Telerik.WinControls.Docking.Design
{
	/// <summary>
	/// The design-time handle of one splitter of a docking site: it covers the splitter's
	/// rectangle on the adorner window, shows the split cursor, and hands dragging to a
	/// DockSiteBehavior.
	/// </summary>
	internal class DockSiteSplitterGlyph : Glyph
	{
		private BehaviorService behaviorService;
		private Control canvas;
		private DockSite.Splitter splitter;

		public DockSiteSplitterGlyph(BehaviorService behaviorService, Control canvas, DockSite.Splitter splitter, Adorner siteAdorner, DockSiteDesigner designer)
			: base(new DockSiteBehavior(behaviorService, siteAdorner, canvas, designer))
		{
			this.behaviorService = behaviorService;
			this.canvas = canvas;
			this.splitter = splitter;
		}

		public DockSite.Splitter Splitter
		{
			get { return this.splitter; }
			set { this.splitter = value; }
		}

		/// <summary>The site the splitter belongs to.</summary>
		public Control Canvas
		{
			get { return this.canvas; }
		}

		public override Rectangle Bounds
		{
			get
			{
				Point origin = this.behaviorService.ControlToAdornerWindow(this.canvas);
				Rectangle r = this.splitter.Rectangle;
				return new Rectangle(origin.X + r.X, origin.Y + r.Y, r.Width, r.Height);
			}
		}

		public override Cursor GetHitTest(Point p)
		{
			if (this.Bounds.Contains(p))
			{
				return this.splitter.Orientation == Orientation.Vertical ? Cursors.VSplit : Cursors.HSplit;
			}
			return null;
		}

		public override void Paint(PaintEventArgs pe)
		{
		}
	}
}
