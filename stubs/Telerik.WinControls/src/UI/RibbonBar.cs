// Stand-in for the Telerik WinControls UI controls, written from the call sites in this repository only.
// The ribbon bar, drawn with the element layer: a tab strip whose tabs are the command tabs'
// tab items; below the tabs, the selected command tab's chunks side by side, each with its
// buttons and its caption. Buttons raise their Click events; drop-down buttons open their menus.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
	/// <summary>A form; the border color is stored only (the window keeps its system frame).</summary>
	public class ShapedForm : Form
	{
		public Color BorderColor { get; set; }
	}

	/// <summary>A group of contextual tabs; stored only, the group's header is not drawn.</summary>
	public class ContextualTabGroup : RadItem
	{
		public Color BaseColor { get; set; }
	}

	/// <summary>A button of the ribbon's start menu (exit, options); stored only, the start menu is not drawn.</summary>
	public class RadMenuButtonItem : RadItem
	{
		private readonly RadButtonElement buttonElement = new RadButtonElement();

		public RadButtonElement ButtonElement
		{
			get { return this.buttonElement; }
		}

		public TextImageRelation TextImageRelation { get; set; }
	}

	public class RadRadioButtonElement : RadButtonElement
	{
	}

	public class RadSplitButtonElement : RadDropDownButtonElement
	{
		/// <summary>Stored only.</summary>
		public RadItem DefaultItem { get; set; }

		/// <summary>Stored only.</summary>
		public bool AutoToolTip { get; set; }
	}

	public partial class RadDropDownButtonElement
	{
		/// <summary>Stored only: the menu opens below the button.</summary>
		public RadDirection DropDownDirection { get; set; }

		/// <summary>Stored only.</summary>
		public Size ArrowButtonMinSize { get; set; }

		/// <summary>Stored only.</summary>
		public bool ExpandArrowButton { get; set; }

		/// <summary>Stored only.</summary>
		public bool HasTwoColumnDropDown { get; set; }
	}

	public partial class RadButtonElement
	{
		/// <summary>Stored only.</summary>
		public bool ShowBorder { get; set; }
	}

	public partial class RadMenuSeparatorItem
	{
		/// <summary>Stored only: the separator is drawn as a line.</summary>
		public string DropDownHeaderText { get; set; }

		/// <summary>Stored only.</summary>
		public Image DropDownHeaderImage { get; set; }
	}

	/// <summary>Keeps the children of a panel equal to a list of items.</summary>
	internal static class ItemPanel
	{
		public static void Fill(RadElement panel, RadItemCollection items)
		{
			panel.SuspendLayout();
			panel.Children.Clear();
			foreach (RadItem item in items)
			{
				panel.Children.Add(item);
			}
			panel.ResumeLayout(true);
		}
	}

	/// <summary>Buttons stacked along Orientation, framed when ShowBorder is set.</summary>
	public class RadRibbonBarButtonGroup : RadItem
	{
		private readonly RadItemCollection items = new RadItemCollection();
		private readonly StripLayoutPanel panel = new StripLayoutPanel();

		public RadRibbonBarButtonGroup()
		{
			this.ShowBorder = true;
			this.ShowBackColor = true;
			this.Children.Add(this.panel);
			this.items.ItemsChanged += delegate { ItemPanel.Fill(this.panel, this.items); };
		}

		public RadItemCollection Items
		{
			get { return this.items; }
		}

		public Orientation Orientation
		{
			get { return this.panel.Orientation; }
			set { this.panel.Orientation = value; }
		}

		public bool ShowBorder { get; set; }

		/// <summary>Stored only.</summary>
		public bool ShowBackColor { get; set; }

		protected override void PaintElement(Graphics graphics)
		{
			if (this.ShowBorder)
			{
				graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, this.Size.Width - 1, this.Size.Height - 1);
			}
		}
	}

	/// <summary>A group of buttons with its caption (Text) below them.</summary>
	public class RadRibbonBarChunk : RadItem
	{
		private readonly RadItemCollection items = new RadItemCollection();
		private readonly StripLayoutPanel panel = new StripLayoutPanel();
		private readonly TextPrimitive caption = new TextPrimitive();

		public RadRibbonBarChunk()
		{
			this.Padding = new Padding(3, 3, 3, 1);
			this.Margin = new Padding(2);
			this.caption.Alignment = ContentAlignment.MiddleCenter;
			this.caption.ForeColor = SystemColors.GrayText;
			this.Children.Add(this.panel);
			this.Children.Add(this.caption);
			this.items.ItemsChanged += delegate { ItemPanel.Fill(this.panel, this.items); };
		}

		public RadItemCollection Items
		{
			get { return this.items; }
		}

		public Orientation Orientation
		{
			get { return this.panel.Orientation; }
			set { this.panel.Orientation = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			this.caption.Text = this.Text;
			base.OnTextChanged(e);
		}

		public override Size GetPreferredSizeCore(Size proposedSize)
		{
			Size items = this.panel.GetPreferredSize(proposedSize);
			Size text = this.caption.GetPreferredSize(proposedSize);
			return new Size(Math.Max(items.Width, text.Width) + this.Padding.Horizontal, items.Height + text.Height + this.Padding.Vertical);
		}

		/// <summary>The caption takes its height at the bottom, the buttons the rest.</summary>
		public override void PerformLayoutCore(RadElement affectedElement)
		{
			Rectangle content = this.ContentRectangle;
			int textHeight = Math.Min(content.Height, this.caption.GetPreferredSize(content.Size).Height);
			this.caption.SetBounds(new Rectangle(content.X, content.Bottom - textHeight, content.Width, textHeight));
			this.panel.SetBounds(new Rectangle(content.X, content.Y, content.Width, content.Height - textHeight));
		}

		protected override void PaintElement(Graphics graphics)
		{
			Rectangle rectangle = new Rectangle(0, 0, this.Size.Width - 1, this.Size.Height - 1);
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(96, Color.White)))
			{
				graphics.FillRectangle(brush, rectangle);
			}
			graphics.DrawRectangle(SystemPens.ControlDark, rectangle);
		}
	}

	/// <summary>A tab of the ribbon: the tab item in the tab row and the chunks shown while it is selected.</summary>
	public class RadRibbonBarCommandTab
	{
		private readonly RadItemCollection items = new RadItemCollection();
		private TabItem tab;

		public RadRibbonBarCommandTab()
		{
			this.items.ItemsChanged += delegate { this.Changed(); };
		}

		public RadItemCollection Items
		{
			get { return this.items; }
		}

		/// <summary>Stored only.</summary>
		public ContextualTabGroup ContextualTabGroup { get; set; }

		public TabItem Tab
		{
			get { return this.tab; }
			set
			{
				this.tab = value;
				this.Changed();
			}
		}

		internal RadRibbonBarElement Owner { get; set; }

		private void Changed()
		{
			if (this.Owner != null)
			{
				this.Owner.Rebuild();
			}
		}
	}

	public class RadRibbonBarCommandTabCollection : Collection<RadRibbonBarCommandTab>
	{
		private readonly RadRibbonBarElement owner;

		internal RadRibbonBarCommandTabCollection(RadRibbonBarElement owner)
		{
			this.owner = owner;
		}

		public void AddRange(params RadRibbonBarCommandTab[] tabs)
		{
			foreach (RadRibbonBarCommandTab tab in tabs)
			{
				this.Add(tab);
			}
		}

		protected override void InsertItem(int index, RadRibbonBarCommandTab item)
		{
			base.InsertItem(index, item);
			item.Owner = this.owner;
			this.owner.Rebuild();
		}

		protected override void RemoveItem(int index)
		{
			this[index].Owner = null;
			base.RemoveItem(index);
			this.owner.Rebuild();
		}

		protected override void SetItem(int index, RadRibbonBarCommandTab item)
		{
			this[index].Owner = null;
			base.SetItem(index, item);
			item.Owner = this.owner;
			this.owner.Rebuild();
		}

		protected override void ClearItems()
		{
			foreach (RadRibbonBarCommandTab tab in this)
			{
				tab.Owner = null;
			}
			base.ClearItems();
			this.owner.Rebuild();
		}
	}

	/// <summary>
	/// The ribbon's element: a tab strip with the command tabs' tab items; its content area holds
	/// one row of chunks per command tab, and only the selected tab's row is shown.
	/// </summary>
	public class RadRibbonBarElement : RadItem
	{
		private readonly RadTabStripElement tabStripElement = new RadTabStripElement();
		private readonly RadRibbonBarCommandTabCollection commandTabs;
		private readonly Collection<StripLayoutPanel> rows = new Collection<StripLayoutPanel>();

		public RadRibbonBarElement()
		{
			this.commandTabs = new RadRibbonBarCommandTabCollection(this);
			this.tabStripElement.TabSelected += delegate { this.ShowSelectedRow(); };
			this.Children.Add(this.tabStripElement);
		}

		public RadTabStripElement TabStripElement
		{
			get { return this.tabStripElement; }
		}

		internal RadRibbonBarCommandTabCollection CommandTabs
		{
			get { return this.commandTabs; }
		}

		/// <summary>Rebuilds the tab row and the rows of chunks; keeps the selected tab, or selects the tab marked IsSelected, or the first shown tab.</summary>
		internal void Rebuild()
		{
			this.SuspendLayout();
			TabItem previous = this.tabStripElement.SelectedTab;
			foreach (StripLayoutPanel row in this.rows)
			{
				row.Children.Clear();
				this.tabStripElement.TabContent.Children.Remove(row);
			}
			this.rows.Clear();
			this.tabStripElement.Items.Clear();
			TabItem selected = null;
			foreach (RadRibbonBarCommandTab commandTab in this.commandTabs)
			{
				StripLayoutPanel row = new StripLayoutPanel();
				row.Orientation = Orientation.Horizontal;
				row.Padding = new Padding(2);
				row.Tag = commandTab.Tab;
				ItemPanel.Fill(row, commandTab.Items);
				this.rows.Add(row);
				this.tabStripElement.TabContent.Children.Add(row);
				if (commandTab.Tab != null)
				{
					this.tabStripElement.Items.Add(commandTab.Tab);
					if (selected == null && (commandTab.Tab == previous || commandTab.Tab.IsSelected) && commandTab.Tab.Visibility != ElementVisibility.Collapsed)
					{
						selected = commandTab.Tab;
					}
				}
			}
			if (selected == null)
			{
				foreach (RadRibbonBarCommandTab commandTab in this.commandTabs)
				{
					if (commandTab.Tab != null && commandTab.Tab.Visibility != ElementVisibility.Collapsed)
					{
						selected = commandTab.Tab;
						break;
					}
				}
			}
			this.tabStripElement.SelectedTab = selected;
			this.ShowSelectedRow();
			this.ResumeLayout(true);
		}

		private void ShowSelectedRow()
		{
			foreach (StripLayoutPanel row in this.rows)
			{
				row.Visibility = row.Tag != null && row.Tag == this.tabStripElement.SelectedTab ? ElementVisibility.Visible : ElementVisibility.Collapsed;
			}
		}
	}

	/// <summary>
	/// A ribbon bar docked at the top of its form. The start menu and the quick access toolbar are
	/// not drawn; their items are stored.
	/// </summary>
	public class RadRibbonBar : RadControl
	{
		private readonly RadItemCollection contextualTabGroups = new RadItemCollection();
		private readonly RadItemCollection startMenuBottomStrip = new RadItemCollection();
		private readonly RadMenuButtonItem exitButton = new RadMenuButtonItem();
		private readonly RadMenuButtonItem optionsButton = new RadMenuButtonItem();
		private RadRibbonBarElement ribbonBarElement;

		public RadRibbonBar()
		{
			this.Dock = DockStyle.Top;
		}

		public RadRibbonBarElement RibbonBarElement
		{
			get
			{
				this.EnsureChildItems();
				return this.ribbonBarElement;
			}
		}

		public RadRibbonBarCommandTabCollection CommandTabs
		{
			get { return this.RibbonBarElement.CommandTabs; }
		}

		/// <summary>Stored only.</summary>
		public RadItemCollection ContextualTabGroups
		{
			get { return this.contextualTabGroups; }
		}

		/// <summary>Stored only.</summary>
		public RadItemCollection StartMenuBottomStrip
		{
			get { return this.startMenuBottomStrip; }
		}

		public RadMenuButtonItem ExitButton
		{
			get { return this.exitButton; }
		}

		public RadMenuButtonItem OptionsButton
		{
			get { return this.optionsButton; }
		}

		/// <summary>Stored only.</summary>
		public bool EnableKeyMap { get; set; }

		/// <summary>Stored only.</summary>
		public bool QuickAccessToolbarBelowRibbon { get; set; }

		protected override Size DefaultSize
		{
			get { return new Size(400, 140); }
		}

		protected override void CreateChildItems(RadElement parent)
		{
			this.ribbonBarElement = new RadRibbonBarElement();
			this.RootElement.Children.Add(this.ribbonBarElement);
			base.CreateChildItems(parent);
		}
	}
}
