// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// Layout panels: the base for custom panels, a strip that stacks its children, a panel that
// stretches its children to its width, and the size helpers the panels use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	public static class TelerikLayoutEngine
	{
		/// <summary>Holds a size between a minimum and a maximum; a zero maximum dimension means no limit.</summary>
		public static Size CheckSize(Size size, Size maxSize, Size minSize)
		{
			int width = size.Width;
			int height = size.Height;
			if (maxSize.Width > 0)
			{
				width = Math.Min(width, maxSize.Width);
			}
			if (maxSize.Height > 0)
			{
				height = Math.Min(height, maxSize.Height);
			}
			width = Math.Max(width, minSize.Width);
			height = Math.Max(height, minSize.Height);
			return new Size(width, height);
		}
	}
}

namespace Telerik.WinControls.Layouts
{
	/// <summary>An element together with its preferred size for the given bounds.</summary>
	public partial class PreferredSizeData
	{
		public PreferredSizeData(RadElement element, Rectangle bounds)
		{
			this.Element = element;
			this.PreferredSize = element.GetPreferredSize(bounds.Size);
		}

		public RadElement Element { get; private set; }

		public Size PreferredSize { get; set; }
	}

	/// <summary>The layout helper of a panel; panels have no border of their own.</summary>
	public partial class PanelLayoutEngine
	{
		public Size GetBorderSize()
		{
			return Size.Empty;
		}
	}

	/// <summary>The base of the elements that arrange their children themselves.</summary>
	public partial class LayoutPanel : RadElement
	{
		private readonly PanelLayoutEngine layoutEngine = new PanelLayoutEngine();

		public PanelLayoutEngine LayoutEngine
		{
			get { return this.layoutEngine; }
		}

		/// <summary>Whether children are held inside the panel's bounds.</summary>
		public bool IsFitInSize()
		{
			return this.AutoSizeMode == RadAutoSizeMode.FitToAvailableSize;
		}

		public bool ShouldIgrnoreChildSizes()
		{
			return false;
		}
	}

	/// <summary>
	/// Stacks its children along Orientation with their preferred lengths; children that are
	/// FitToAvailableSize or FitToParentBounds share what is left. Across the strip every child
	/// takes the full width (or height).
	/// </summary>
	public partial class StripLayoutPanel : LayoutPanel
	{
		private Orientation orientation = Orientation.Horizontal;

		public Orientation Orientation
		{
			get { return this.orientation; }
			set { this.orientation = value; this.InvalidateLayout(); }
		}

		public bool EqualChildrenWidth { get; set; }

		public bool ForceElementsWidth { get; set; }

		private static bool Stretches(RadElement child)
		{
			return child.AutoSizeMode == RadAutoSizeMode.FitToAvailableSize || child.FitToSizeMode == RadFitToSizeMode.FitToParentBounds;
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			int along = 0;
			int across = 0;
			bool vertical = this.orientation == Orientation.Vertical;
			foreach (RadElement child in this.GetChildren(ChildrenListOptions.Normal))
			{
				Size size = child.GetPreferredSize(proposedSize);
				size = new Size(size.Width + child.Margin.Horizontal, size.Height + child.Margin.Vertical);
				along += vertical ? size.Height : size.Width;
				across = Math.Max(across, vertical ? size.Width : size.Height);
			}
			Size result = vertical ? new Size(across, along) : new Size(along, across);
			return new Size(result.Width + this.Padding.Horizontal, result.Height + this.Padding.Vertical);
		}

		public override void PerformLayoutCore(RadElement affectedElement)
		{
			Rectangle content = this.ContentRectangle;
			bool vertical = this.orientation == Orientation.Vertical;
			int available = vertical ? content.Height : content.Width;
			RadElementReadonlyList list = this.GetChildren(ChildrenListOptions.Normal);
			int[] lengths = new int[list.Count];
			int used = 0;
			int stretching = 0;
			for (int i = 0; i < list.Count; i++)
			{
				RadElement child = list[i];
				int margin = vertical ? child.Margin.Vertical : child.Margin.Horizontal;
				if (Stretches(child))
				{
					stretching++;
					used += margin;
					continue;
				}
				Size size = child.GetPreferredSize(content.Size);
				lengths[i] = (vertical ? size.Height : size.Width) + margin;
				used += lengths[i];
			}
			int rest = Math.Max(0, available - used);
			int position = vertical ? content.Top : content.Left;
			for (int i = 0; i < list.Count; i++)
			{
				RadElement child = list[i];
				Padding margin = child.Margin;
				if (Stretches(child))
				{
					int share = rest / stretching;
					rest -= share;
					stretching--;
					lengths[i] = share + (vertical ? margin.Vertical : margin.Horizontal);
				}
				Rectangle slot = vertical
					? new Rectangle(content.Left, position, content.Width, lengths[i])
					: new Rectangle(position, content.Top, lengths[i], content.Height);
				if (child.AutoSize)
				{
					child.SetBounds(DeflateRectangle(slot, margin));
				}
				position += lengths[i];
			}
		}
	}

	/// <summary>Lays its children over its whole area, so each takes the panel's full width (a strip gives the panel its children's preferred height).</summary>
	public partial class ForceSizeLayoutPanel : LayoutPanel
	{
		public bool ForceChildWidthToParent { get; set; }
	}
}
