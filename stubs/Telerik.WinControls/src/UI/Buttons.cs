// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// Button items: an image and a text arranged by TextImageRelation; the button and drop-down
// button elements.
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls
{
	public enum DisplayStyle
	{
		None,
		Image,
		Text,
		ImageAndText,
	}
}

namespace Telerik.WinControls.UI
{
	public enum RadDirection
	{
		Down,
		Up,
		Left,
		Right,
	}

	/// <summary>An item that shows an image and a text side by side (or one over the other, per TextImageRelation).</summary>
	public partial class RadButtonItem : RadItem
	{
		private ImagePrimitive imagePrimitive;
		private TextPrimitive textPrimitive;
		private Image image;
		private TextImageRelation textImageRelation = TextImageRelation.ImageBeforeText;
		private DisplayStyle displayStyle = DisplayStyle.ImageAndText;
		private ContentAlignment imageAlignment = ContentAlignment.MiddleLeft;
		private ContentAlignment textAlignment = ContentAlignment.MiddleLeft;

		public ImagePrimitive ImagePrimitive
		{
			get { return this.imagePrimitive; }
		}

		internal TextPrimitive TextPrimitive
		{
			get { return this.textPrimitive; }
		}

		public Image Image
		{
			get { return this.image; }
			set
			{
				this.image = value;
				if (this.imagePrimitive != null)
				{
					this.imagePrimitive.Image = value;
				}
			}
		}

		public TextImageRelation TextImageRelation
		{
			get { return this.textImageRelation; }
			set { this.textImageRelation = value; this.InvalidateLayout(); }
		}

		public DisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; this.InvalidateLayout(); }
		}

		public ContentAlignment ImageAlignment
		{
			get { return this.imageAlignment; }
			set { this.imageAlignment = value; this.InvalidateLayout(); }
		}

		public ContentAlignment TextAlignment
		{
			get { return this.textAlignment; }
			set
			{
				this.textAlignment = value;
				if (this.textPrimitive != null)
				{
					this.textPrimitive.Alignment = value;
				}
			}
		}

		protected override void CreateChildElements()
		{
			base.CreateChildElements();
			this.imagePrimitive = new ImagePrimitive();
			this.imagePrimitive.Image = this.image;
			this.Children.Add(this.imagePrimitive);
			this.textPrimitive = new TextPrimitive();
			this.textPrimitive.Text = this.Text;
			this.textPrimitive.Alignment = this.textAlignment;
			this.Children.Add(this.textPrimitive);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (this.textPrimitive != null)
			{
				this.textPrimitive.Text = this.Text;
			}
			base.OnTextChanged(e);
		}

		private bool ShowsImage
		{
			get { return this.image != null && (this.displayStyle == DisplayStyle.Image || this.displayStyle == DisplayStyle.ImageAndText); }
		}

		private bool ShowsText
		{
			get { return !string.IsNullOrEmpty(this.Text) && (this.displayStyle == DisplayStyle.Text || this.displayStyle == DisplayStyle.ImageAndText); }
		}

		private bool Stacked
		{
			get { return this.textImageRelation == TextImageRelation.ImageAboveText || this.textImageRelation == TextImageRelation.TextAboveImage; }
		}

		private bool TextFirst
		{
			get { return this.textImageRelation == TextImageRelation.TextBeforeImage || this.textImageRelation == TextImageRelation.TextAboveImage; }
		}

		/// <summary>Whether image and text are laid out top to bottom (tabs of a strip at the left or right).</summary>
		internal virtual bool VerticalContent
		{
			get { return false; }
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			this.SyncPrimitives();
			Size imageSize = this.ShowsImage ? this.imagePrimitive.GetPreferredSize(proposedSize) : Size.Empty;
			Size textSize = this.ShowsText ? this.textPrimitive.GetPreferredSize(proposedSize) : Size.Empty;
			bool stacked = this.Stacked ^ this.VerticalContent;
			Size content = this.textImageRelation == TextImageRelation.Overlay
				? new Size(Math.Max(imageSize.Width, textSize.Width), Math.Max(imageSize.Height, textSize.Height))
				: stacked
					? new Size(Math.Max(imageSize.Width, textSize.Width), imageSize.Height + textSize.Height)
					: new Size(imageSize.Width + textSize.Width, Math.Max(imageSize.Height, textSize.Height));
			Padding padding = this.ContentPadding;
			return new Size(content.Width + padding.Horizontal, content.Height + padding.Vertical);
		}

		/// <summary>The padding, turned a quarter when image and text run top to bottom.</summary>
		private Padding ContentPadding
		{
			get
			{
				Padding p = this.Padding;
				return this.VerticalContent ? new Padding(p.Top, p.Left, p.Bottom, p.Right) : p;
			}
		}

		public override void PerformLayoutCore(RadElement affectedElement)
		{
			base.PerformLayoutCore(affectedElement);
			this.SyncPrimitives();
			Rectangle content = DeflateRectangle(new Rectangle(Point.Empty, this.Size), this.ContentPadding);
			Size imageSize = this.ShowsImage ? this.imagePrimitive.GetPreferredSize(content.Size) : Size.Empty;
			Rectangle imageBounds = content;
			Rectangle textBounds = content;
			if (this.textImageRelation != TextImageRelation.Overlay && this.ShowsImage && this.ShowsText)
			{
				bool stacked = this.Stacked ^ this.VerticalContent;
				if (stacked)
				{
					int height = Math.Min(imageSize.Height, content.Height);
					imageBounds = new Rectangle(content.X, this.TextFirst ? content.Bottom - height : content.Y, content.Width, height);
					textBounds = new Rectangle(content.X, this.TextFirst ? content.Y : content.Y + height, content.Width, content.Height - height);
				}
				else
				{
					int width = Math.Min(imageSize.Width, content.Width);
					imageBounds = new Rectangle(this.TextFirst ? content.Right - width : content.X, content.Y, width, content.Height);
					textBounds = new Rectangle(this.TextFirst ? content.X : content.X + width, content.Y, content.Width - width, content.Height);
				}
			}
			this.imagePrimitive.SetBounds(this.ShowsImage ? imageBounds : Rectangle.Empty);
			this.textPrimitive.SetBounds(this.ShowsText ? textBounds : Rectangle.Empty);
		}

		private void SyncPrimitives()
		{
			this.EnsureChildElements();
			this.imagePrimitive.Visibility = this.ShowsImage ? ElementVisibility.Visible : ElementVisibility.Hidden;
			this.textPrimitive.Visibility = this.ShowsText ? ElementVisibility.Visible : ElementVisibility.Hidden;
			this.textPrimitive.Vertical = this.VerticalContent;
		}
	}

	/// <summary>A clickable button; it is highlighted while the mouse is over it.</summary>
	public partial class RadButtonElement : RadButtonItem
	{
		/// <summary>
		/// This stub paints a fill and a frame only while the mouse is over an enabled button, in
		/// system colors. Telerik draws the button through its fill and border primitives, styled
		/// by the theme.
		/// </summary>
		protected override void PaintElement(Graphics graphics)
		{
			if (this.IsMouseOver && this.Enabled)
			{
				Rectangle rectangle = new Rectangle(0, 0, this.Size.Width - 1, this.Size.Height - 1);
				using (SolidBrush brush = new SolidBrush(this.IsMouseDown ? SystemColors.ControlDark : SystemColors.ControlLight))
				{
					graphics.FillRectangle(brush, rectangle);
				}
				graphics.DrawRectangle(SystemPens.ControlDark, rectangle);
			}
		}
	}

	/// <summary>A button that opens its Items as a menu below itself when pressed.</summary>
	public partial class RadDropDownButtonElement : RadButtonElement
	{
		private readonly RadItemCollection items = new RadItemCollection();
		private RadDropDownMenu dropDown;

		public RadItemCollection Items
		{
			get { return this.items; }
		}

		/// <summary>Stored only: the stand-in draws no arrow.</summary>
		public bool ShowArrow { get; set; }

		public void ShowDropDown()
		{
			if (this.items.Count == 0)
			{
				return;
			}
			if (this.dropDown == null)
			{
				this.dropDown = new RadDropDownMenu(this.items);
			}
			this.dropDown.Show(this, 0, RadDirection.Down);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				this.ShowDropDown();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.dropDown != null)
			{
				this.dropDown.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
