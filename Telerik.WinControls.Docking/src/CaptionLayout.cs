/*
 * Lays out a caption's children in one horizontal row by their ContentAlignment. Left-aligned
 * children are placed from offset 0 and push a running offset forward, center-aligned ones sit at
 * offset 0, and right-aligned ones take a second running offset that drops by each one's width.
 * Each pass first measures all children and stores the summed width of the right-aligned ones and
 * the tallest height in two fields. SetElementBoundsAuto then reads those fields to stretch an
 * auto-sized left-aligned child over the width the right-aligned ones leave.
 */
using System;
using System.Collections.Generic;
using Telerik.WinControls.Layouts;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Docking
{
    public class CaptionLayout : LayoutPanel
    {
        
		private enum ElementPosition { First, Middle, Last }

		/// <summary>
		/// Tallest child preferred height plus vertical margin; FillPrefSizeList resets and
		/// recomputes it on every layout pass.
		/// </summary>
		int maxIntegralHeight;
		/// <summary>
		/// Sum of preferred widths plus horizontal margins of the right-aligned children; it is
		/// subtracted from the width given to a left-aligned child.
		/// </summary>
		int sumLastWidth;
		/// <summary>Arranges the items in the caption layout panel with respect to their alignment.</summary>
		/// <param name="affectedElement">The element that will be arranged.</param>
		public override void PerformLayoutCore(RadElement affectedElement)
		{
			int top = 0;      
			int bottom = 0;

			Rectangle newBounds = this.Bounds;
			newBounds.Size = TelerikLayoutEngine.CheckSize(
				this.Size,
				this.MaxSize,
				this.MinSize);

			List<PreferredSizeData> list = new List<PreferredSizeData>();
			// Must run before any SetElementBoundsAuto call in this pass, because it refreshes the
			// two fields that call reads.
			this.FillPrefSizeList(list, newBounds);

			if (!this.ShouldIgrnoreChildSizes())
			{
				newBounds.Size = this.GetChildrenListSize(list);
			}

			foreach (PreferredSizeData data in list)
			{
				// Collapsed children get no bounds and move neither offset; Hidden ones are still
				// placed.
				if (data.Element.Visibility == ElementVisibility.Collapsed)
					continue;
				switch (this.GetInvariantPosition(data.Element.Alignment))
				{
					case ElementPosition.First:
						this.SetElementBoundsAuto(newBounds, data, top);
						
						// Advances by bounding width plus horizontal margin, so the next
						// left-aligned child starts after this one.
						top += this.GetInvariantLength(data.Element.BoundingRectangle.Size, data.Element.Margin);
						break;
					case ElementPosition.Middle:
						this.SetElementBoundsAuto(newBounds, data, 0);
						break;
					case ElementPosition.Last:
						this.SetElementBoundsAuto(newBounds, data, bottom );
						bottom -= this.GetInvariantLength(data.Element.BoundingRectangle.Size, data.Element.Margin);
						break;
				}
			}
		}

		/// <summary>Calculates the desired size of the element.</summary>
		/// <param name="proposedSize">The minimum value of the rectangular area that is specified by their width and height.</param>
		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			// Auto-sized case: the width is the sum of the children's full bounding widths and the
			// height is the tallest one, e.g. children 100, 20 and 20 wide give 140.
			if (this.AutoSize && this.AutoSizeMode != RadAutoSizeMode.FitToAvailableSize)
			{
				int maximumHeight = 0;
				int sumWidth = 0;
				RadElementReadonlyList visibleElements = this.GetChildren(ChildrenListOptions.Normal);
				for (int i = 0; i < visibleElements.Count; i++)
				{
					RadElement child = visibleElements[i];
					sumWidth += child.FullBoundingRectangle.Width;
					maximumHeight = Math.Max(maximumHeight, child.FullBoundingRectangle.Height);
				}
				return new Size(sumWidth, maximumHeight);
			}
			return base.GetPreferredSizeCore(proposedSize);
		}

		private void FillPrefSizeList(List<PreferredSizeData> prefSizelist, Rectangle bounds)
		{
			this.maxIntegralHeight = 0;
			this.sumLastWidth = 0;

			RadElementReadonlyList list = this.GetChildren(ChildrenListOptions.Normal);
			for (int i = 0; i < list.Count; i++)
			{
				RadElement child = list[i];
				PreferredSizeData data = new PreferredSizeData(child, bounds);
				prefSizelist.Add(data);
				if (this.GetInvariantPosition(child.Alignment) == ElementPosition.Last)
					sumLastWidth += data.PreferredSize.Width + child.Margin.Horizontal;
				this.maxIntegralHeight =
					Math.Max(this.maxIntegralHeight, data.PreferredSize.Height + child.Margin.Vertical);
			}
		}

		/// <summary>
		/// Any left alignment maps to First, any center alignment to Middle, and every other value,
		/// the right alignments, to Last; the vertical part is ignored.
		/// </summary>
		private ElementPosition GetInvariantPosition(ContentAlignment alignment)
		{
			ElementPosition pos;
			if ((alignment == ContentAlignment.TopLeft) || (alignment == ContentAlignment.MiddleLeft) || (alignment == ContentAlignment.BottomLeft))
			{
				pos = ElementPosition.First;
			}
			else if ((alignment == ContentAlignment.TopCenter) || (alignment == ContentAlignment.MiddleCenter) || (alignment == ContentAlignment.BottomCenter))
			{
				pos = ElementPosition.Middle;
			}
			else
			{
				pos = ElementPosition.Last;
			}
			return pos;
		}

		private int GetInvariantLength(Size size, Padding margin)
		{
			return size.Width + margin.Horizontal;
		}

		private void SetElementBoundsAuto(Rectangle bounds, PreferredSizeData data, int offset)
		{
			Point loc = new Point(offset, 0);
			if (data.Element.AutoSize)
			{
				Size preferredSize = data.PreferredSize;
				// When fitting, the preferred size is capped at the bounds minus the border and
				// minus the child's margin.
				if (this.IsFitInSize())
				{
					Size maxSize = Size.Subtract(bounds.Size, this.LayoutEngine.GetBorderSize());
					maxSize = Size.Subtract(maxSize, data.Element.Margin.Size);
					preferredSize = TelerikLayoutEngine.CheckSize(preferredSize, maxSize, Size.Empty);
				}

				Size finalSize = Size.Subtract(this.Size, data.Element.Margin.Size);

				// A left-aligned child is stretched: with a parent 200 wide, no margins and
				// sumLastWidth 60, it gets width 140 and height maxIntegralHeight.
				if (this.GetInvariantPosition(data.Element.Alignment) == ElementPosition.First)
				{
					if (this.Parent != null)
					{
						finalSize.Width = this.Parent.Size.Width - this.Margin.Horizontal;
						finalSize.Width = finalSize.Width - data.Element.Margin.Size.Width;
					}

					preferredSize.Width = finalSize.Width - sumLastWidth;
					preferredSize.Height = maxIntegralHeight - data.Element.Margin.Vertical;
					
				}

				data.Element.SetBounds(new Rectangle(loc, preferredSize));
			}
			else
			{
				// Children that are not auto-sized keep their size and are only moved.
				data.Element.Location = loc;
			}
		}

		/// <summary>Returns the size of the the item collection.</summary>
		/// <param name="list">The item collection.</param>
		protected virtual Size GetChildrenListSize(List<PreferredSizeData> list)
		{
			// Uses preferred sizes only, without margins: the widths are summed and the tallest
			// height is kept.
			int sum = 0;
			int maximumHeight = 0;
			for (int i = 0; i < list.Count; i++)
			{
				PreferredSizeData data = list[i];
				sum += data.PreferredSize.Width;
				if (maximumHeight < data.PreferredSize.Height)
				{
					maximumHeight = data.PreferredSize.Height;
				}
			}
			return new Size(sum, maximumHeight);
		}
	}
}
