// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// The element tree: children, parent, bounds, visibility, margin/padding, min/max size, a simple
// measure and arrange, GDI+ painting and mouse events. Elements live in a RadControl.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	public enum ElementVisibility
	{
		Visible,
		Hidden,
		Collapsed,
	}

	/// <summary>
	/// How an element is sized by a strip layout: Auto and WrapAroundChildren take the preferred
	/// size, FitToAvailableSize takes the space left over.
	/// </summary>
	public enum RadAutoSizeMode
	{
		Auto,
		FitToAvailableSize,
		WrapAroundChildren,
	}

	/// <summary>FitToParentBounds makes an element take the space left over in a strip layout.</summary>
	public enum RadFitToSizeMode
	{
		FitToParentContent,
		FitToParentBounds,
	}

	public enum ChildrenListOptions
	{
		/// <summary>All children that are not collapsed, in order.</summary>
		Normal,
	}

	public partial class RoutedEventArgs : EventArgs
	{
		public RoutedEventArgs(EventArgs originalEventArgs)
		{
			this.OriginalEventArgs = originalEventArgs;
		}

		public EventArgs OriginalEventArgs { get; private set; }
	}

	/// <summary>The tree an element belongs to: the hosting control and its root element.</summary>
	public partial class ComponentElementTree
	{
		internal ComponentElementTree(Control control, RadElement rootElement)
		{
			this.Control = control;
			this.RootElement = rootElement;
		}

		/// <summary>The hosting control; null for an element that is not in a control.</summary>
		public Control Control { get; private set; }

		public RadElement RootElement { get; private set; }

		public bool IsThemeClassNameSet { get; internal set; }
	}

	public partial class RadElementCollection : Collection<RadElement>
	{
		private readonly RadElement owner;

		internal RadElementCollection(RadElement owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, RadElement item)
		{
			if (item.Parent != null && item.Parent != this.owner)
			{
				item.Parent.Children.Remove(item);
			}
			base.InsertItem(index, item);
			item.SetParent(this.owner);
			this.owner.InvalidateLayout();
		}

		protected override void RemoveItem(int index)
		{
			RadElement item = this[index];
			base.RemoveItem(index);
			item.SetParent(null);
			this.owner.InvalidateLayout();
		}

		protected override void SetItem(int index, RadElement item)
		{
			this[index].SetParent(null);
			base.SetItem(index, item);
			item.SetParent(this.owner);
			this.owner.InvalidateLayout();
		}

		protected override void ClearItems()
		{
			foreach (RadElement item in this)
			{
				item.SetParent(null);
			}
			base.ClearItems();
			this.owner.InvalidateLayout();
		}
	}

	public partial class RadElementReadonlyList : ReadOnlyCollection<RadElement>
	{
		public RadElementReadonlyList(IList<RadElement> list)
			: base(list)
		{
		}
	}

	public partial class RadElement : RadObject
	{
		public static RadProperty IsMouseOverProperty = RadProperty.Register("IsMouseOver", typeof(bool), typeof(RadElement),
			new RadElementPropertyMetadata(false, ElementPropertyOptions.AffectsDisplay));

		public static RadProperty IsMouseDownProperty = RadProperty.Register("IsMouseDown", typeof(bool), typeof(RadElement),
			new RadElementPropertyMetadata(false, ElementPropertyOptions.AffectsDisplay));

		private readonly RadElementCollection children;
		private RadElement parent;
		private ComponentElementTree tree;
		private bool childrenCreated;
		private int layoutSuspendCount;
		private bool layoutPending;

		private Rectangle bounds;
		private ElementVisibility visibility = ElementVisibility.Visible;
		private Padding margin;
		private Padding padding;
		private Size minSize;
		private Size maxSize;
		private bool autoSize = true;
		private RadAutoSizeMode autoSizeMode = RadAutoSizeMode.Auto;
		private RadFitToSizeMode fitToSizeMode = RadFitToSizeMode.FitToParentContent;
		private ContentAlignment alignment = ContentAlignment.TopLeft;
		private bool enabled = true;
		private bool clipDrawing;
		private Color backColor = Color.Empty;
		private Color foreColor = Color.Empty;
		private Font font;

		public RadElement()
		{
			this.children = new RadElementCollection(this);
		}

		public event MouseEventHandler MouseDown;

		public event MouseEventHandler MouseUp;

		public event MouseEventHandler MouseMove;

		public event EventHandler Click;

		public event EventHandler DoubleClick;

		#region Tree

		public string Name { get; set; }

		/// <summary>Theme class name; stored only, themes are not applied.</summary>
		public string Class { get; set; }

		public object Tag { get; set; }

		public RadElementCollection Children
		{
			get { return this.children; }
		}

		public RadElement Parent
		{
			get { return this.parent; }
		}

		public RadElement GetChildAt(int index)
		{
			this.EnsureChildElements();
			return this.children[index];
		}

		/// <summary>
		/// The options argument is ignored, and every child that is not collapsed comes back in
		/// Children order; the library's ChildrenListOptions are flags that can also reverse the
		/// order, sort by z-order or include collapsed children.
		/// </summary>
		public RadElementReadonlyList GetChildren(ChildrenListOptions options)
		{
			List<RadElement> list = new List<RadElement>();
			foreach (RadElement child in this.children)
			{
				if (child.Visibility != ElementVisibility.Collapsed)
				{
					list.Add(child);
				}
			}
			return new RadElementReadonlyList(list);
		}

		/// <summary>The tree of the root of this element; its Control is null when the element is not in a control.</summary>
		public ComponentElementTree ElementTree
		{
			get
			{
				RadElement root = this;
				while (root.parent != null)
				{
					root = root.parent;
				}
				if (root.tree == null)
				{
					root.tree = new ComponentElementTree(null, root);
				}
				return root.tree;
			}
		}

		internal void SetElementTree(ComponentElementTree elementTree)
		{
			this.tree = elementTree;
		}

		internal void SetParent(RadElement newParent)
		{
			this.parent = newParent;
			if (newParent != null)
			{
				this.EnsureChildElements();
			}
		}

		public bool DesignMode
		{
			get
			{
				Control control = this.ElementTree.Control;
				return control != null && control.Site != null && control.Site.DesignMode;
			}
		}

		public void EnsureChildElements()
		{
			if (!this.childrenCreated)
			{
				this.childrenCreated = true;
				this.CreateChildElements();
				this.ApplyTheme();
			}
		}

		protected virtual void CreateChildElements()
		{
		}

		/// <summary>Themes are stored and ignored; this runs once after the children are created.</summary>
		protected virtual void ApplyTheme()
		{
		}

		protected virtual Type ThemeEffectiveType
		{
			get { return this.GetType(); }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (RadElement child in new List<RadElement>(this.children))
				{
					child.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Layout properties

		public Rectangle Bounds
		{
			get { return this.bounds; }
			set { this.SetBounds(value); }
		}

		public Size Size
		{
			get { return this.bounds.Size; }
			set { this.SetBounds(new Rectangle(this.bounds.Location, value)); }
		}

		public Point Location
		{
			get { return this.bounds.Location; }
			set { this.SetBounds(new Rectangle(value, this.bounds.Size)); }
		}

		public void SetBounds(Rectangle newBounds)
		{
			if (this.bounds != newBounds)
			{
				this.bounds = newBounds;
				this.Invalidate();
			}
		}

		public Rectangle BoundingRectangle
		{
			get { return this.bounds; }
		}

		/// <summary>The bounds with the margin around them.</summary>
		public Rectangle FullBoundingRectangle
		{
			get
			{
				return new Rectangle(this.bounds.X - this.margin.Left, this.bounds.Y - this.margin.Top,
					this.bounds.Width + this.margin.Horizontal, this.bounds.Height + this.margin.Vertical);
			}
		}

		public Size FullSize
		{
			get { return this.FullBoundingRectangle.Size; }
		}

		public ElementVisibility Visibility
		{
			get { return this.visibility; }
			set
			{
				if (this.visibility != value)
				{
					this.visibility = value;
					this.InvalidateLayout();
				}
			}
		}

		public Padding Margin
		{
			get { return this.margin; }
			set { this.margin = value; this.InvalidateLayout(); }
		}

		public Padding Padding
		{
			get { return this.padding; }
			set { this.padding = value; this.InvalidateLayout(); }
		}

		public Size MinSize
		{
			get { return this.minSize; }
			set { this.minSize = value; this.InvalidateLayout(); }
		}

		/// <summary>Zero in a dimension means no limit.</summary>
		public Size MaxSize
		{
			get { return this.maxSize; }
			set { this.maxSize = value; this.InvalidateLayout(); }
		}

		/// <summary>When false, the parent's layout leaves this element's bounds as they were set.</summary>
		public bool AutoSize
		{
			get { return this.autoSize; }
			set { this.autoSize = value; this.InvalidateLayout(); }
		}

		public RadAutoSizeMode AutoSizeMode
		{
			get { return this.autoSizeMode; }
			set { this.autoSizeMode = value; this.InvalidateLayout(); }
		}

		public RadFitToSizeMode FitToSizeMode
		{
			get { return this.fitToSizeMode; }
			set { this.fitToSizeMode = value; this.InvalidateLayout(); }
		}

		public ContentAlignment Alignment
		{
			get { return this.alignment; }
			set { this.alignment = value; this.InvalidateLayout(); }
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; this.Invalidate(); }
		}

		public bool ClipDrawing
		{
			get { return this.clipDrawing; }
			set { this.clipDrawing = value; this.Invalidate(); }
		}

		/// <summary>Empty means the parent's color (and at the root the control's).</summary>
		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; this.Invalidate(); }
		}

		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; this.Invalidate(); }
		}

		public Font Font
		{
			get
			{
				if (this.font != null)
				{
					return this.font;
				}
				if (this.parent != null)
				{
					return this.parent.Font;
				}
				Control control = this.ElementTree.Control;
				return control != null ? control.Font : Control.DefaultFont;
			}
			set { this.font = value; this.InvalidateLayout(); }
		}

		internal Color EffectiveBackColor
		{
			get
			{
				if (!this.backColor.IsEmpty)
				{
					return this.backColor;
				}
				if (this.parent != null)
				{
					return this.parent.EffectiveBackColor;
				}
				Control control = this.ElementTree.Control;
				return control != null ? control.BackColor : SystemColors.Control;
			}
		}

		internal Color EffectiveForeColor
		{
			get
			{
				if (!this.foreColor.IsEmpty && this.foreColor.A != 0)
				{
					return this.foreColor;
				}
				if (this.parent != null)
				{
					return this.parent.EffectiveForeColor;
				}
				Control control = this.ElementTree.Control;
				return control != null ? control.ForeColor : SystemColors.ControlText;
			}
		}

		/// <summary>The area inside the padding, in this element's coordinates.</summary>
		internal Rectangle ContentRectangle
		{
			get
			{
				return new Rectangle(this.padding.Left, this.padding.Top,
					Math.Max(0, this.bounds.Width - this.padding.Horizontal), Math.Max(0, this.bounds.Height - this.padding.Vertical));
			}
		}

		#endregion

		#region Measure and arrange

		/// <summary>The preferred size without the margin, held between MinSize and MaxSize; empty when collapsed.</summary>
		public Size GetPreferredSize(Size proposedSize)
		{
			if (this.visibility == ElementVisibility.Collapsed)
			{
				return Size.Empty;
			}
			this.EnsureChildElements();
			return TelerikLayoutEngine.CheckSize(this.GetPreferredSizeCore(proposedSize), this.maxSize, this.minSize);
		}

		/// <summary>Default: the largest child with its margin, plus the padding.</summary>
		public virtual Size GetPreferredSizeCore(Size proposedSize)
		{
			Size inner = new Size(Math.Max(0, proposedSize.Width - this.padding.Horizontal), Math.Max(0, proposedSize.Height - this.padding.Vertical));
			int width = 0;
			int height = 0;
			foreach (RadElement child in this.children)
			{
				if (child.Visibility == ElementVisibility.Collapsed)
				{
					continue;
				}
				Size size = child.GetPreferredSize(inner);
				width = Math.Max(width, size.Width + child.Margin.Horizontal);
				height = Math.Max(height, size.Height + child.Margin.Vertical);
			}
			return new Size(width + this.padding.Horizontal, height + this.padding.Vertical);
		}

		/// <summary>Default: every child that sizes itself fills the area inside the padding, less its margin.</summary>
		public virtual void PerformLayoutCore(RadElement affectedElement)
		{
			Rectangle content = this.ContentRectangle;
			foreach (RadElement child in this.children)
			{
				if (child.Visibility == ElementVisibility.Collapsed || !child.AutoSize)
				{
					continue;
				}
				child.SetBounds(DeflateRectangle(content, child.Margin));
			}
		}

		internal static Rectangle DeflateRectangle(Rectangle rectangle, Padding padding)
		{
			return new Rectangle(rectangle.X + padding.Left, rectangle.Y + padding.Top,
				Math.Max(0, rectangle.Width - padding.Horizontal), Math.Max(0, rectangle.Height - padding.Vertical));
		}

		/// <summary>Lays out this element and then its children, top-down.</summary>
		internal void LayoutTree()
		{
			this.EnsureChildElements();
			if (this.visibility == ElementVisibility.Collapsed)
			{
				return;
			}
			this.PerformLayoutCore(null);
			foreach (RadElement child in new List<RadElement>(this.children))
			{
				child.LayoutTree();
			}
		}

		public void SuspendLayout()
		{
			this.layoutSuspendCount++;
		}

		public void ResumeLayout()
		{
			this.ResumeLayout(true);
		}

		public void ResumeLayout(bool performLayout)
		{
			if (this.layoutSuspendCount > 0)
			{
				this.layoutSuspendCount--;
			}
			if (this.layoutSuspendCount == 0 && (performLayout || this.layoutPending))
			{
				this.layoutPending = false;
				this.InvalidateLayout();
			}
		}

		/// <summary>Asks the hosting control for a new layout pass, unless an ancestor suspended layout.</summary>
		internal void InvalidateLayout()
		{
			RadControl control = this.ElementTree.Control as RadControl;
			if (control == null)
			{
				return;
			}
			for (RadElement element = this; element != null; element = element.parent)
			{
				if (element.layoutSuspendCount > 0)
				{
					element.layoutPending = true;
					return;
				}
			}
			control.PerformElementLayout();
		}

		public void Invalidate()
		{
			Control control = this.ElementTree.Control;
			if (control != null)
			{
				control.Invalidate();
			}
		}

		#endregion

		#region Coordinates

		/// <summary>The location of this element in the coordinates of the hosting control.</summary>
		public Point LocationToControl()
		{
			Point location = Point.Empty;
			for (RadElement element = this; element != null; element = element.parent)
			{
				location.Offset(element.bounds.Location);
			}
			return location;
		}

		public Point PointToScreen(Point point)
		{
			Point location = this.LocationToControl();
			location.Offset(point);
			Control control = this.ElementTree.Control;
			return control != null ? control.PointToScreen(location) : location;
		}

		public Point PointFromScreen(Point point)
		{
			Control control = this.ElementTree.Control;
			Point client = control != null ? control.PointToClient(point) : point;
			Point location = this.LocationToControl();
			return new Point(client.X - location.X, client.Y - location.Y);
		}

		/// <summary>Whether a point in the hosting control's coordinates lies on this element.</summary>
		public bool HitTest(Point point)
		{
			return new Rectangle(this.LocationToControl(), this.bounds.Size).Contains(point);
		}

		/// <summary>The deepest visible element under a point given in this element's parent coordinates.</summary>
		internal RadElement ElementAt(Point point)
		{
			if (this.visibility != ElementVisibility.Visible || !this.bounds.Contains(point))
			{
				return null;
			}
			Point local = new Point(point.X - this.bounds.X, point.Y - this.bounds.Y);
			for (int i = this.children.Count - 1; i >= 0; i--)
			{
				RadElement hit = this.children[i].ElementAt(local);
				if (hit != null)
				{
					return hit;
				}
			}
			return this;
		}

		#endregion

		#region Mouse

		public bool IsMouseOver
		{
			get { return (bool)this.GetValue(IsMouseOverProperty); }
		}

		public bool IsMouseDown
		{
			get { return (bool)this.GetValue(IsMouseDownProperty); }
		}

		internal void SetMouseOver(bool value)
		{
			this.SetValue(IsMouseOverProperty, value);
		}

		internal void SetMouseDown(bool value)
		{
			this.SetValue(IsMouseDownProperty, value);
		}

		protected virtual void OnMouseDown(MouseEventArgs e)
		{
			MouseEventHandler handler = this.MouseDown;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnMouseUp(MouseEventArgs e)
		{
			MouseEventHandler handler = this.MouseUp;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnMouseMove(MouseEventArgs e)
		{
			MouseEventHandler handler = this.MouseMove;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnClick(EventArgs e)
		{
			EventHandler handler = this.Click;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnDoubleClick(EventArgs e)
		{
			EventHandler handler = this.DoubleClick;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>Called on each ancestor of an element that received a mouse event.</summary>
		public virtual void OnBubbleEvent(RadElement sender, RoutedEventArgs args)
		{
		}

		internal void CallMouseDown(MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		internal void CallMouseUp(MouseEventArgs e)
		{
			this.OnMouseUp(e);
		}

		internal void CallMouseMove(MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}

		internal void CallClick(EventArgs e)
		{
			this.OnClick(e);
		}

		internal void CallDoubleClick(EventArgs e)
		{
			this.OnDoubleClick(e);
		}

		#endregion

		#region Painting

		protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if ((e.Property.Metadata.Options & ElementPropertyOptions.AffectsLayout) != 0)
			{
				this.InvalidateLayout();
			}
			else if ((e.Property.Metadata.Options & ElementPropertyOptions.AffectsDisplay) != 0)
			{
				this.Invalidate();
			}
		}

		/// <summary>Paints this element and then its children; the graphics is in the parent's coordinates.</summary>
		internal void PaintTree(Graphics graphics)
		{
			if (this.visibility != ElementVisibility.Visible || this.bounds.Width <= 0 || this.bounds.Height <= 0)
			{
				return;
			}
			GraphicsState state = graphics.Save();
			graphics.TranslateTransform(this.bounds.X, this.bounds.Y);
			if (this.clipDrawing)
			{
				graphics.IntersectClip(new Rectangle(Point.Empty, this.bounds.Size));
			}
			this.PaintElement(graphics);
			foreach (RadElement child in this.children)
			{
				child.PaintTree(graphics);
			}
			graphics.Restore(state);
		}

		/// <summary>Paints this element in its own coordinates (0, 0 is its top left corner).</summary>
		protected virtual void PaintElement(Graphics graphics)
		{
		}

		#endregion
	}
}
