// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// A list entry with a text and a value, and the handler type of list events.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
	public delegate void RadListViewEventHandler(object sender, RadListViewItem item);

	/// <summary>A one-line list entry; Tag holds its value.</summary>
	public partial class RadListViewItem : RadItem
	{
		public RadListViewItem(string text, object value)
		{
			this.Text = text;
			this.Tag = value;
			this.Padding = new Padding(2);
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			Size size = TextRenderer.MeasureText(this.Text ?? string.Empty, this.Font);
			return new Size(size.Width + this.Padding.Horizontal, size.Height + this.Padding.Vertical);
		}

		protected override void PaintElement(Graphics graphics)
		{
			using (SolidBrush brush = new SolidBrush(this.EffectiveForeColor))
			{
				graphics.DrawString(this.Text ?? string.Empty, this.Font, brush, this.Padding.Left, this.Padding.Top);
			}
		}
	}
}
