// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// The primitives: leaf elements that paint a fill, a border, an image, a text, a line or a rectangle.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.Primitives
{
	/// <summary>Fills its bounds with its own back color; without one it paints nothing.</summary>
	public partial class FillPrimitive : RadElement
	{
		protected override void PaintElement(Graphics graphics)
		{
			if (!this.BackColor.IsEmpty)
			{
				using (SolidBrush brush = new SolidBrush(this.BackColor))
				{
					graphics.FillRectangle(brush, new Rectangle(Point.Empty, this.Size));
				}
			}
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			return new Size(this.Padding.Horizontal, this.Padding.Vertical);
		}
	}

	/// <summary>Draws a frame inside its bounds in its fore color (ControlDark when unset).</summary>
	public partial class BorderPrimitive : RadElement
	{
		private float horizontalWidth = 1f;
		private float verticalWidth = 1f;

		public float HorizontalWidth
		{
			get { return this.horizontalWidth; }
			set { this.horizontalWidth = value; this.InvalidateLayout(); }
		}

		public float VerticalWidth
		{
			get { return this.verticalWidth; }
			set { this.verticalWidth = value; this.InvalidateLayout(); }
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			return new Size((int)(2 * this.horizontalWidth), (int)(2 * this.verticalWidth));
		}

		protected override void PaintElement(Graphics graphics)
		{
			Color color = this.ForeColor.IsEmpty ? SystemColors.ControlDark : this.ForeColor;
			using (SolidBrush brush = new SolidBrush(color))
			{
				int h = (int)this.horizontalWidth;
				int v = (int)this.verticalWidth;
				graphics.FillRectangle(brush, 0, 0, this.Size.Width, v);
				graphics.FillRectangle(brush, 0, this.Size.Height - v, this.Size.Width, v);
				graphics.FillRectangle(brush, 0, 0, h, this.Size.Height);
				graphics.FillRectangle(brush, this.Size.Width - h, 0, h, this.Size.Height);
			}
		}
	}

	/// <summary>Draws an image centred in its bounds, optionally scaled down to fit and rotated.</summary>
	public partial class ImagePrimitive : RadElement
	{
		public static RadProperty ImageProperty = RadProperty.Register("Image", typeof(Image), typeof(ImagePrimitive),
			new RadElementPropertyMetadata(null, ElementPropertyOptions.AffectsLayout));

		private float angleTransform;

		public Image Image
		{
			get { return (Image)this.GetValue(ImageProperty); }
			set { this.SetValue(ImageProperty, value); }
		}

		public ImageScaling ImageScaling { get; set; }

		/// <summary>Rotation in degrees about the centre.</summary>
		public float AngleTransform
		{
			get { return this.angleTransform; }
			set { this.angleTransform = value; this.Invalidate(); }
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			Image image = this.Image;
			return image == null ? Size.Empty : image.Size;
		}

		protected override void PaintElement(Graphics graphics)
		{
			Image image = this.Image;
			if (image == null)
			{
				return;
			}
			Size size = image.Size;
			if (this.ImageScaling == ImageScaling.SizeToFit && (size.Width > this.Size.Width || size.Height > this.Size.Height))
			{
				float scale = Math.Min((float)this.Size.Width / size.Width, (float)this.Size.Height / size.Height);
				size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
			}
			GraphicsState state = graphics.Save();
			graphics.TranslateTransform(this.Size.Width / 2f, this.Size.Height / 2f);
			if (this.angleTransform != 0)
			{
				graphics.RotateTransform(this.angleTransform);
			}
			graphics.DrawImage(image, new Rectangle(-size.Width / 2, -size.Height / 2, size.Width, size.Height));
			graphics.Restore(state);
		}
	}

	/// <summary>Draws one line of text; the element's Alignment places the text in its bounds.</summary>
	public partial class TextPrimitive : RadElement
	{
		private string text = string.Empty;
		private bool vertical;

		public string Text
		{
			get { return this.text; }
			set
			{
				if (this.text != value)
				{
					this.text = value ?? string.Empty;
					this.InvalidateLayout();
				}
			}
		}

		/// <summary>Draws the text top to bottom (tabs of a strip at the left or right).</summary>
		internal bool Vertical
		{
			get { return this.vertical; }
			set { this.vertical = value; }
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			if (string.IsNullOrEmpty(this.text))
			{
				return Size.Empty;
			}
			Size size = TextRenderer.MeasureText(this.text, this.Font);
			size = new Size(size.Width + this.Padding.Horizontal, size.Height + this.Padding.Vertical);
			return this.vertical ? new Size(size.Height, size.Width) : size;
		}

		protected override void PaintElement(Graphics graphics)
		{
			if (string.IsNullOrEmpty(this.text))
			{
				return;
			}
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			using (SolidBrush brush = new SolidBrush(this.Enabled ? this.EffectiveForeColor : SystemColors.GrayText))
			{
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.Alignment = HorizontalAlignment(this.Alignment);
				format.LineAlignment = StringAlignment.Center;
				Rectangle area = DeflateRectangle(new Rectangle(Point.Empty, this.Size), this.Padding);
				if (this.vertical)
				{
					// Turned a quarter clockwise: the text runs top to bottom.
					GraphicsState state = graphics.Save();
					graphics.TranslateTransform(area.Right, area.Top);
					graphics.RotateTransform(90);
					format.Alignment = StringAlignment.Center;
					graphics.DrawString(this.text, this.Font, brush, new RectangleF(0, 0, area.Height, area.Width), format);
					graphics.Restore(state);
					return;
				}
				graphics.DrawString(this.text, this.Font, brush, area, format);
			}
		}

		internal static StringAlignment HorizontalAlignment(ContentAlignment alignment)
		{
			switch (alignment)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					return StringAlignment.Center;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					return StringAlignment.Far;
				default:
					return StringAlignment.Near;
			}
		}
	}

	/// <summary>A bar of LineWidth pixels across the bottom of its bounds.</summary>
	public partial class LinePrimitive : RadElement
	{
		private int lineWidth = 1;

		public int LineWidth
		{
			get { return this.lineWidth; }
			set { this.lineWidth = value; this.InvalidateLayout(); }
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			return new Size(0, this.lineWidth);
		}

		protected override void PaintElement(Graphics graphics)
		{
			Color color = this.BackColor.IsEmpty ? SystemColors.ControlDark : this.BackColor;
			using (SolidBrush brush = new SolidBrush(color))
			{
				graphics.FillRectangle(brush, 0, this.Size.Height - this.lineWidth, this.Size.Width, this.lineWidth);
			}
		}
	}

	/// <summary>Fills its bounds with its own back color and frames them with its own fore color, each when set.</summary>
	public partial class RectanglePrimitive : RadElement
	{
		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			return new Size(this.Padding.Horizontal, this.Padding.Vertical);
		}

		protected override void PaintElement(Graphics graphics)
		{
			if (!this.BackColor.IsEmpty)
			{
				using (SolidBrush brush = new SolidBrush(this.BackColor))
				{
					graphics.FillRectangle(brush, new Rectangle(Point.Empty, this.Size));
				}
			}
			if (!this.ForeColor.IsEmpty && this.ForeColor.A != 0)
			{
				using (Pen pen = new Pen(this.ForeColor))
				{
					graphics.DrawRectangle(pen, 0, 0, this.Size.Width - 1, this.Size.Height - 1);
				}
			}
		}
	}
}

namespace Telerik.WinControls.Enumerations
{
	public enum ImageScaling
	{
		None,
		SizeToFit,
	}
}
