using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// The panel an auto-hidden window slides out in. It is a sibling of the auto-hide container
	/// (it shares the container's parent), holds the auto-hidden windows and a presenter with an
	/// unpinned caption, and shows the content of the current Tab inside that presenter. The edge
	/// that faces away from the strip is a grip that resizes the panel.
	/// </summary>
	[ToolboxItem(false)]
	public class AutoHidePanel : Control
	{
		private const int GRIP_SIZE = 4;

		/// <summary>The presenter that draws the caption around the shown content.</summary>
		internal DockPresenterControl presenter;

		private AutoHideTab tab;
		private DockingManager dockManager;
		private DockStyle side = DockStyle.Left;
		private bool active;
		private bool animate = true;
		private bool isResizing;
		private Point resizeStart;
		private Rectangle resizeStartBounds;
		private readonly List<Control> hiddenControls = new List<Control>();

		public AutoHidePanel()
		{
			this.Visible = false;
			this.presenter = new DockPresenterControl();
			this.presenter.BeginInit();
			this.Controls.Add(this.presenter);
			this.presenter.EndInit();
		}

		/// <summary>Raised when the focus enters the panel.</summary>
		public event EventHandler Activate;

		/// <summary>
		/// The edge of the strip the panel slides out from. The panel is placed by its Bounds and is
		/// not docked, so this hides Control.Dock.
		/// </summary>
		public new DockStyle Dock
		{
			get { return this.side; }
			set
			{
				this.side = value;
				this.LayoutContent();
			}
		}

		/// <summary>The tab whose content the panel shows.</summary>
		public AutoHideTab Tab
		{
			get { return this.tab; }
			set
			{
				this.tab = value;
				this.LayoutContent();
			}
		}

		/// <summary>Whether the panel was opened by a click (it then stays open when the mouse leaves).</summary>
		public bool Active
		{
			get { return this.active; }
			set { this.active = value; }
		}

		/// <summary>Whether showing and hiding may be animated; the panel shows and hides at once.</summary>
		public bool Animate
		{
			get { return this.animate; }
			set { this.animate = value; }
		}

		public DockingManager DockManager
		{
			get { return this.dockManager; }
			set
			{
				this.dockManager = value;
				this.presenter.SetDockManager(value);
				this.presenter.SetDockingSite(value != null ? value.PrimarySite : null);
			}
		}

		/// <summary>
		/// Contents taken out of the panel. The panel keeps every auto-hidden content among its own
		/// controls (hidden while its tab is not shown), so this list stays empty.
		/// </summary>
		internal List<Control> HiddenControls
		{
			get { return this.hiddenControls; }
		}

		/// <summary>True while the grip is being dragged.</summary>
		public bool IsResizing
		{
			get { return this.isResizing; }
		}

		/// <summary>The grip strip on the edge that faces away from the tab strip.</summary>
		private Rectangle GripBounds
		{
			get
			{
				Rectangle r = this.ClientRectangle;
				switch (this.side)
				{
					case DockStyle.Right:
						return new Rectangle(r.Left, r.Top, GRIP_SIZE, r.Height);
					case DockStyle.Top:
						return new Rectangle(r.Left, r.Bottom - GRIP_SIZE, r.Width, GRIP_SIZE);
					case DockStyle.Bottom:
						return new Rectangle(r.Left, r.Top, r.Width, GRIP_SIZE);
					default:
						return new Rectangle(r.Right - GRIP_SIZE, r.Top, GRIP_SIZE, r.Height);
				}
			}
		}

		private bool VerticalGrip
		{
			get { return this.side == DockStyle.Left || this.side == DockStyle.Right; }
		}

		/// <summary>Places the presenter beside the grip and the current content in the presenter's client area.</summary>
		private void LayoutContent()
		{
			Rectangle area = this.ClientRectangle;
			Rectangle grip = this.GripBounds;
			switch (this.side)
			{
				case DockStyle.Right:
					area = new Rectangle(grip.Right, area.Top, area.Width - GRIP_SIZE, area.Height);
					break;
				case DockStyle.Top:
					area = new Rectangle(area.Left, area.Top, area.Width, area.Height - GRIP_SIZE);
					break;
				case DockStyle.Bottom:
					area = new Rectangle(area.Left, grip.Bottom, area.Width, area.Height - GRIP_SIZE);
					break;
				default:
					area = new Rectangle(area.Left, area.Top, area.Width - GRIP_SIZE, area.Height);
					break;
			}
			this.presenter.Bounds = area;
			if (this.tab == null || this.tab.Content == null)
			{
				return;
			}
			DockPresenterElement element = this.presenter.DockPresenterElement;
			if (this.tab.LayoutList != null)
			{
				element.AutoHideInitialize(this.tab.LayoutList);
			}
			element.CaptionElement.Text = this.tab.Content.Text;
			element.CaptionElement.SetPinnedStateSafe(false);
			Rectangle client = this.presenter.PresenterClientRectangle;
			client.Offset(this.presenter.Location);
			foreach (Control control in this.Controls)
			{
				if (control is IDockable)
				{
					control.Visible = control == this.tab.Content;
				}
			}
			if (!client.IsEmpty)
			{
				this.tab.Content.Bounds = client;
			}
			this.tab.Content.BringToFront();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible)
			{
				this.BringToFront();
				this.LayoutContent();
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			this.LayoutContent();
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (this.Activate != null)
			{
				this.Activate(this, e);
			}
		}

		#region Grip

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && this.GripBounds.Contains(e.Location))
			{
				this.isResizing = true;
				this.resizeStart = Control.MousePosition;
				this.resizeStartBounds = this.Bounds;
				this.Capture = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!this.isResizing)
			{
				this.Cursor = this.GripBounds.Contains(e.Location) ? (this.VerticalGrip ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
				return;
			}
			int dx = Control.MousePosition.X - this.resizeStart.X;
			int dy = Control.MousePosition.Y - this.resizeStart.Y;
			Rectangle r = this.resizeStartBounds;
			switch (this.side)
			{
				case DockStyle.Right:
					r = Rectangle.FromLTRB(Math.Min(r.Left + dx, r.Right - 2 * GRIP_SIZE), r.Top, r.Right, r.Bottom);
					break;
				case DockStyle.Top:
					r.Height = Math.Max(2 * GRIP_SIZE, r.Height + dy);
					break;
				case DockStyle.Bottom:
					r = Rectangle.FromLTRB(r.Left, Math.Min(r.Top + dy, r.Bottom - 2 * GRIP_SIZE), r.Right, r.Bottom);
					break;
				default:
					r.Width = Math.Max(2 * GRIP_SIZE, r.Width + dx);
					break;
			}
			this.Bounds = r;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (this.isResizing)
			{
				this.isResizing = false;
				this.Capture = false;
				if (this.tab != null)
				{
					this.tab.HiddenSize = this.Size;
				}
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.presenter.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
