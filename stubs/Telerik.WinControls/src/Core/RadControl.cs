// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// A WinForms control that hosts an element tree: it lays the tree out in its client area, paints
// it with GDI+ and routes the mouse to the element under the pointer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	[ToolboxItem(false)]
	public partial class RadControl : ScrollableControl, ISupportInitialize
	{
		private readonly RootRadElement rootElement;
		private readonly ComponentElementTree elementTree;
		private bool childItemsCreated;
		private bool inElementLayout;
		private bool elementLayoutPending;
		private string themeClassName;
		private RadElement mouseDownElement;
		private List<RadElement> hoveredElements = new List<RadElement>();

		public RadControl()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			this.rootElement = new RootRadElement();
			this.elementTree = new ComponentElementTree(this, this.rootElement);
			this.rootElement.SetElementTree(this.elementTree);
			this.InitializeRootElement(this.rootElement);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RootRadElement RootElement
		{
			get { return this.rootElement; }
		}

		[Browsable(false)]
		public ComponentElementTree ElementTree
		{
			get { return this.elementTree; }
		}

		/// <summary>Stored only: themes are not applied by the stand-in.</summary>
		[DefaultValue(null)]
		public string ThemeName { get; set; }

		public virtual string ThemeClassName
		{
			get { return this.themeClassName ?? this.GetType().FullName; }
			set
			{
				this.themeClassName = value;
				this.elementTree.IsThemeClassNameSet = value != null;
			}
		}

		public RadElement GetChildAt(int index)
		{
			this.EnsureChildItems();
			return this.rootElement.Children[index];
		}

		public void EnsureChildItems()
		{
			if (!this.childItemsCreated)
			{
				this.childItemsCreated = true;
				this.rootElement.EnsureChildElements();
				this.CreateChildItems(this.rootElement);
			}
		}

		protected virtual void InitializeRootElement(RootRadElement rootElement)
		{
		}

		protected virtual void CreateChildItems(RadElement parent)
		{
		}

		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
			this.PerformElementLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.rootElement.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Layout and painting

		/// <summary>Lays the element tree out in the client area (twice, since some panels size from their children's last bounds).</summary>
		internal void PerformElementLayout()
		{
			if (this.inElementLayout)
			{
				this.elementLayoutPending = true;
				return;
			}
			if (this.IsDisposed)
			{
				return;
			}
			this.inElementLayout = true;
			try
			{
				this.EnsureChildItems();
				int passes = 0;
				do
				{
					this.elementLayoutPending = false;
					this.rootElement.SetBounds(new Rectangle(Point.Empty, this.ClientSize));
					this.rootElement.LayoutTree();
					this.rootElement.LayoutTree();
					passes++;
				}
				while (this.elementLayoutPending && passes < 3);
			}
			finally
			{
				this.inElementLayout = false;
			}
			this.Invalidate();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			this.PerformElementLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.PerformElementLayout();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			this.PerformElementLayout();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			this.EnsureChildItems();
			this.rootElement.PaintTree(e.Graphics);
		}

		#endregion

		#region Mouse routing

		private RadElement ElementAtPoint(Point point)
		{
			this.EnsureChildItems();
			return this.rootElement.ElementAt(point);
		}

		/// <summary>Raises a mouse event on the element and on each of its ancestors, in their own coordinates.</summary>
		private static void Route(RadElement element, MouseEventArgs e, Action<RadElement, MouseEventArgs> raise)
		{
			for (RadElement current = element; current != null; current = current.Parent)
			{
				Point location = current.LocationToControl();
				raise(current, new MouseEventArgs(e.Button, e.Clicks, e.X - location.X, e.Y - location.Y, e.Delta));
				if (current != element)
				{
					current.OnBubbleEvent(element, new RoutedEventArgs(e));
				}
			}
		}

		/// <summary>The nearest item at or above an element: the one that receives Click.</summary>
		private static RadItem ClickTarget(RadElement element)
		{
			for (RadElement current = element; current != null; current = current.Parent)
			{
				RadItem item = current as RadItem;
				if (item != null && !(item is RootRadElement))
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Only the IsMouseOver property changes here: elements raise no MouseEnter or MouseLeave
		/// events in this stub, whereas the library's elements raise both as the pointer moves onto
		/// and off them.
		/// </summary>
		private void UpdateHover(RadElement hit)
		{
			List<RadElement> chain = new List<RadElement>();
			for (RadElement current = hit; current != null; current = current.Parent)
			{
				chain.Add(current);
			}
			foreach (RadElement element in this.hoveredElements)
			{
				if (!chain.Contains(element))
				{
					element.SetMouseOver(false);
				}
			}
			for (int i = chain.Count - 1; i >= 0; i--)
			{
				if (!this.hoveredElements.Contains(chain[i]))
				{
					chain[i].SetMouseOver(true);
				}
			}
			this.hoveredElements = chain;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			RadElement hit = this.ElementAtPoint(e.Location);
			this.UpdateHover(hit);
			RadElement target = this.mouseDownElement != null && e.Button != MouseButtons.None ? this.mouseDownElement : hit;
			if (target != null)
			{
				Route(target, e, (element, args) => element.CallMouseMove(args));
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.UpdateHover(null);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			RadElement hit = this.ElementAtPoint(e.Location);
			this.mouseDownElement = hit;
			if (hit == null)
			{
				return;
			}
			hit.SetMouseDown(true);
			Route(hit, e, (element, args) => element.CallMouseDown(args));
			RadItem item = ClickTarget(hit);
			if (e.Button == MouseButtons.Left && item != null && item.Enabled && item.ClickMode == ClickMode.Press)
			{
				item.CallClick(EventArgs.Empty);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			RadElement down = this.mouseDownElement;
			this.mouseDownElement = null;
			if (down != null)
			{
				down.SetMouseDown(false);
			}
			RadElement hit = this.ElementAtPoint(e.Location);
			RadElement target = hit ?? down;
			if (target != null)
			{
				Route(target, e, (element, args) => element.CallMouseUp(args));
			}
			RadItem item = ClickTarget(down);
			if (e.Button == MouseButtons.Left && item != null && item.Enabled && item.ClickMode == ClickMode.Release && ClickTarget(hit) == item)
			{
				item.CallClick(EventArgs.Empty);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			for (RadElement current = this.ElementAtPoint(e.Location); current != null; current = current.Parent)
			{
				current.CallDoubleClick(EventArgs.Empty);
			}
		}

		#endregion
	}
}
