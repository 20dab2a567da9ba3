// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// Tabs: the tab item, the tab strip element (a row of tabs on one side of a content area) and
// the RadTabStrip control that hosts one.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
	/// <summary>
	/// Lays out a row of tabs along one side of a content element and selects tabs on left clicks.
	/// The row is as thick as the thickest visible tab, and the content element fills the rest of
	/// the area. With FitToAvailableWidth or ShrinkMode, tabs that overflow are scaled by
	/// available/total, with a minimum of 20. For example, three tabs of 60 with no margins (180)
	/// in 120 become 40 each. A left click on a visible tab sets SelectedTab, which raises the
	/// cancelable TabSelecting and then TabSelected, and afterwards raises TabClicked. Changing
	/// Items rebuilds the children after TabContent and drops a selected tab that was removed.
	/// RadTabStrip creates the element in CreateChildItems and passes its properties through to it.
	/// </summary>
	public enum TabPositions
	{
		Top,
		Bottom,
		Left,
		Right,
	}

	public partial class TabEventArgs : EventArgs
	{
		public TabEventArgs(TabItem tabItem)
		{
			this.TabItem = tabItem;
		}

		public TabItem TabItem { get; private set; }
	}

	public partial class TabCancelEventArgs : CancelEventArgs
	{
		public TabCancelEventArgs(TabItem tabItem)
		{
			this.TabItem = tabItem;
		}

		public TabItem TabItem { get; private set; }
	}

	public delegate void TabEventHandler(object sender, TabEventArgs args);

	public delegate void TabCancelEventHandler(object sender, TabCancelEventArgs args);

	/// <summary>One tab of a tab strip element.</summary>
	public partial class TabItem : RadButtonItem
	{
		public TabItem()
		{
			this.Padding = new Padding(6, 3, 6, 3);
			this.TextAlignment = ContentAlignment.MiddleCenter;
			this.AddFillPrimitive();
		}

		public TabItem(string text)
			: this()
		{
			this.Text = text;
		}

		public bool IsSelected { get; set; }

		internal RadTabStripElement Strip
		{
			get { return this.Parent as RadTabStripElement; }
		}

		internal override bool VerticalContent
		{
			get
			{
				RadTabStripElement strip = this.Strip;
				return strip != null && strip.Vertical;
			}
		}

		protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (e.Property == IsMouseOverProperty && this.Strip != null)
			{
				this.Strip.OnTabHovered(new TabEventArgs(this));
			}
		}

		protected override void PaintElement(Graphics graphics)
		{
			Rectangle rectangle = new Rectangle(0, 0, this.Size.Width - 1, this.Size.Height - 1);
			Color back = this.IsSelected ? SystemColors.Window : this.IsMouseOver ? SystemColors.ControlLight : SystemColors.Control;
			using (SolidBrush brush = new SolidBrush(back))
			{
				graphics.FillRectangle(brush, rectangle);
			}
			graphics.DrawRectangle(SystemPens.ControlDark, rectangle);
		}
	}

	/// <summary>
	/// A row of tabs on the TabsPosition side and a content element (TabContent) in the rest.
	/// Children: TabContent first, then the tabs in the order of Items. A left click on a tab
	/// selects it (TabSelecting, TabSelected) and raises TabClicked.
	/// </summary>
	public partial class RadTabStripElement : RadItem
	{
		private readonly RadItemCollection items = new RadItemCollection();
		private readonly RadElement tabContent;
		private TabPositions tabsPosition = TabPositions.Top;
		private TabItem selectedTab;

		/// <summary>True while the left button is held on a tab of a strip that allows dragging.</summary>
		public bool dragging;

		public RadTabStripElement()
		{
			this.tabContent = new RadElement();
			this.tabContent.Children.Add(new BorderPrimitive());
			this.tabContent.Children.Add(new FillPrimitive());
			this.Children.Add(this.tabContent);
			this.items.ItemsChanged += this.Items_ItemsChanged;
			this.ItemsOffset = 0;
		}

		public event TabEventHandler TabClicked;

		public event TabEventHandler TabHovered;

		public event TabEventHandler TabSelected;

		public event TabCancelEventHandler TabSelecting;

		public RadItemCollection Items
		{
			get { return this.items; }
		}

		public RadElement TabContent
		{
			get { return this.tabContent; }
		}

		public TabPositions TabsPosition
		{
			get { return this.tabsPosition; }
			set { this.tabsPosition = value; this.InvalidateLayout(); }
		}

		internal bool Vertical
		{
			get { return this.tabsPosition == TabPositions.Left || this.tabsPosition == TabPositions.Right; }
		}

		/// <summary>Space before the first tab.</summary>
		public int ItemsOffset { get; set; }

		public bool AllowDragDrop { get; set; }

		public bool AllowDragingInDocking { get; set; }

		public bool IsUsedInDocking { get; set; }

		/// <summary>Stored only.</summary>
		public bool ShowOverFlowButton { get; set; }

		/// <summary>Stored only.</summary>
		public bool AutoScroll { get; set; }

		/// <summary>With ShrinkMode: tabs that do not fit are made narrower.</summary>
		public bool FitToAvailableWidth { get; set; }

		public bool ShrinkMode { get; set; }

		/// <summary>Setting a tab raises TabSelecting (which can cancel) and TabSelected; setting null clears the selection silently.</summary>
		public TabItem SelectedTab
		{
			get { return this.selectedTab; }
			set
			{
				if (this.selectedTab == value)
				{
					return;
				}
				if (value != null)
				{
					TabCancelEventArgs args = new TabCancelEventArgs(value);
					TabCancelEventHandler selecting = this.TabSelecting;
					if (selecting != null)
					{
						selecting(this, args);
					}
					if (args.Cancel)
					{
						return;
					}
				}
				if (this.selectedTab != null)
				{
					this.selectedTab.IsSelected = false;
				}
				this.selectedTab = value;
				this.Invalidate();
				if (value != null)
				{
					value.IsSelected = true;
					TabEventHandler selected = this.TabSelected;
					if (selected != null)
					{
						selected(this, new TabEventArgs(value));
					}
				}
			}
		}

		public void SetSelectedTab(RadElement tab)
		{
			this.SelectedTab = tab as TabItem;
		}

		internal void OnTabHovered(TabEventArgs args)
		{
			TabEventHandler handler = this.TabHovered;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		private void Items_ItemsChanged(RadItemCollection changed, RadItem target, ItemsChangeOperation operation)
		{
			this.SuspendLayout();
			while (this.Children.Count > 1)
			{
				this.Children.RemoveAt(this.Children.Count - 1);
			}
			foreach (RadItem item in this.items)
			{
				this.Children.Add(item);
			}
			if (this.selectedTab != null && !this.items.Contains(this.selectedTab))
			{
				this.selectedTab.IsSelected = false;
				this.selectedTab = null;
			}
			this.ResumeLayout(true);
		}

		private List<TabItem> VisibleTabs
		{
			get
			{
				List<TabItem> tabs = new List<TabItem>();
				foreach (RadItem item in this.items)
				{
					TabItem tab = item as TabItem;
					if (tab != null && tab.Visibility != ElementVisibility.Collapsed)
					{
						tabs.Add(tab);
					}
				}
				return tabs;
			}
		}

		/// <summary>The thickness of the tab row: the largest preferred tab extent across the row.</summary>
		private int RowThickness(Size proposedSize)
		{
			int thickness = 0;
			foreach (TabItem tab in this.VisibleTabs)
			{
				Size size = tab.GetPreferredSize(proposedSize);
				thickness = Math.Max(thickness, this.Vertical ? size.Width + tab.Margin.Horizontal : size.Height + tab.Margin.Vertical);
			}
			return thickness;
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			int thickness = this.RowThickness(proposedSize);
			int length = this.ItemsOffset;
			foreach (TabItem tab in this.VisibleTabs)
			{
				Size size = tab.GetPreferredSize(proposedSize);
				length += this.Vertical ? size.Height + tab.Margin.Vertical : size.Width + tab.Margin.Horizontal;
			}
			Size content = this.tabContent.GetPreferredSize(proposedSize);
			Size result = this.Vertical
				? new Size(thickness + content.Width, Math.Max(length, content.Height))
				: new Size(Math.Max(length, content.Width), thickness + content.Height);
			return new Size(result.Width + this.Padding.Horizontal, result.Height + this.Padding.Vertical);
		}

		public override void PerformLayoutCore(RadElement affectedElement)
		{
			Rectangle area = this.ContentRectangle;
			int thickness = this.tabContent.Visibility == ElementVisibility.Collapsed
				? (this.Vertical ? area.Width : area.Height)
				: Math.Min(this.RowThickness(area.Size), this.Vertical ? area.Width : area.Height);
			Rectangle row;
			Rectangle content;
			switch (this.tabsPosition)
			{
				case TabPositions.Bottom:
					row = new Rectangle(area.X, area.Bottom - thickness, area.Width, thickness);
					content = new Rectangle(area.X, area.Y, area.Width, area.Height - thickness);
					break;
				case TabPositions.Left:
					row = new Rectangle(area.X, area.Y, thickness, area.Height);
					content = new Rectangle(area.X + thickness, area.Y, area.Width - thickness, area.Height);
					break;
				case TabPositions.Right:
					row = new Rectangle(area.Right - thickness, area.Y, thickness, area.Height);
					content = new Rectangle(area.X, area.Y, area.Width - thickness, area.Height);
					break;
				default:
					row = new Rectangle(area.X, area.Y, area.Width, thickness);
					content = new Rectangle(area.X, area.Y + thickness, area.Width, area.Height - thickness);
					break;
			}
			this.tabContent.SetBounds(content);

			List<TabItem> tabs = this.VisibleTabs;
			int[] lengths = new int[tabs.Count];
			int total = 0;
			for (int i = 0; i < tabs.Count; i++)
			{
				Size size = tabs[i].GetPreferredSize(row.Size);
				lengths[i] = this.Vertical ? size.Height : size.Width;
				total += lengths[i] + (this.Vertical ? tabs[i].Margin.Vertical : tabs[i].Margin.Horizontal);
			}
			int available = (this.Vertical ? row.Height : row.Width) - this.ItemsOffset;
			if ((this.FitToAvailableWidth || this.ShrinkMode) && total > available && total > 0)
			{
				for (int i = 0; i < tabs.Count; i++)
				{
					lengths[i] = Math.Max(20, lengths[i] * Math.Max(0, available) / total);
				}
			}
			int position = (this.Vertical ? row.Y : row.X) + this.ItemsOffset;
			for (int i = 0; i < tabs.Count; i++)
			{
				Padding margin = tabs[i].Margin;
				Rectangle bounds = this.Vertical
					? new Rectangle(row.X + margin.Left, position + margin.Top, Math.Max(0, row.Width - margin.Horizontal), lengths[i])
					: new Rectangle(position + margin.Left, row.Y + margin.Top, lengths[i], Math.Max(0, row.Height - margin.Vertical));
				tabs[i].SetBounds(bounds);
				position += lengths[i] + (this.Vertical ? margin.Vertical : margin.Horizontal);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			foreach (TabItem tab in this.VisibleTabs)
			{
				if (tab.Visibility == ElementVisibility.Visible && tab.Bounds.Contains(e.Location))
				{
					this.SelectedTab = tab;
					this.dragging = this.AllowDragDrop && this.AllowDragingInDocking;
					TabEventHandler handler = this.TabClicked;
					if (handler != null)
					{
						handler(this, new TabEventArgs(tab));
					}
					break;
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.dragging = false;
			base.OnMouseUp(e);
		}

		protected override void PaintElement(Graphics graphics)
		{
			Rectangle area = new Rectangle(Point.Empty, this.Size);
			if (this.tabContent.Visibility != ElementVisibility.Collapsed)
			{
				area = this.tabContent.Bounds;
			}
			switch (this.tabsPosition)
			{
				case TabPositions.Bottom:
					graphics.DrawLine(SystemPens.ControlDark, area.Left, area.Top, area.Right, area.Top);
					break;
				case TabPositions.Left:
					graphics.DrawLine(SystemPens.ControlDark, area.Right - 1, area.Top, area.Right - 1, area.Bottom);
					break;
				case TabPositions.Right:
					graphics.DrawLine(SystemPens.ControlDark, area.Left, area.Top, area.Left, area.Bottom);
					break;
				default:
					graphics.DrawLine(SystemPens.ControlDark, area.Left, area.Bottom - 1, area.Right, area.Bottom - 1);
					break;
			}
		}
	}

	/// <summary>A control hosting one RadTabStripElement.</summary>
	public partial class RadTabStrip : RadControl
	{
		private RadTabStripElement tabStripElement;

		public RadTabStripElement TabStripElement
		{
			get
			{
				this.EnsureChildItems();
				return this.tabStripElement;
			}
		}

		public RadItemCollection Items
		{
			get { return this.TabStripElement.Items; }
		}

		public TabItem SelectedTab
		{
			get { return this.TabStripElement.SelectedTab; }
			set { this.TabStripElement.SelectedTab = value; }
		}

		public bool ShowOverFlowButton
		{
			get { return this.TabStripElement.ShowOverFlowButton; }
			set { this.TabStripElement.ShowOverFlowButton = value; }
		}

		public bool AllowDragDrop
		{
			get { return this.TabStripElement.AllowDragDrop; }
			set { this.TabStripElement.AllowDragDrop = value; }
		}

		protected override Size DefaultSize
		{
			get { return new Size(200, 100); }
		}

		protected override void CreateChildItems(RadElement parent)
		{
			this.tabStripElement = new RadTabStripElement();
			this.RootElement.Children.Add(this.tabStripElement);
			base.CreateChildItems(parent);
		}
	}
}
