/*
 * A selector control that stacks a list of items above a title and description. The control's
 * elements are built in CreateChildItems; List and Description call EnsureChildItems before
 * returning their fields. When the list's selection changes, its ItemSelected handler copies the
 * selected item's text into the description's title. DockableSelectorList keeps its own item
 * collection, mirrors it into its children, and highlights the selected item. On mouse down it
 * selects the item under the cursor and then raises ItemClicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI.Docking;

namespace Telerik.WinControls.UI
{
	/// <summary>
	/// The window list of the CTRL+TAB selector: a list of the windows and, below it, the title
	/// and description of the selected one.
	/// </summary>
	[ToolboxItem(false)]
	public class RadDockableSelector : RadControl
	{
		/// <summary>
		/// Both fields are set in CreateChildItems; read them through List and Description.
		/// </summary>
		private DockableSelectorList list;
		private DockableSelectorDescription description;

		public DockableSelectorList List
		{
			get
			{
				// EnsureChildItems is called first so that a caller does not get the field before
				// CreateChildItems has set it.
				this.EnsureChildItems();
				return this.list;
			}
		}

		public DockableSelectorDescription Description
		{
			get
			{
				this.EnsureChildItems();
				return this.description;
			}
		}

		protected override Size DefaultSize
		{
			get { return new Size(332, 274); }
		}

		protected override void CreateChildItems(RadElement parent)
		{
			StripLayoutPanel panel = new StripLayoutPanel();
			// Vertical orientation puts the list above the description, in the order the two are
			// added.
			panel.Orientation = Orientation.Vertical;
			this.RootElement.Children.Add(panel);
			this.list = new DockableSelectorList();
			this.list.AutoSizeMode = RadAutoSizeMode.FitToAvailableSize;
			panel.Children.Add(this.list);
			this.description = new DockableSelectorDescription();
			panel.Children.Add(this.description);
			// A null item, which means the selection was cleared, gives an empty title; the
			// description text is not changed here.
			this.list.ItemSelected += delegate(object sender, RadListViewItem item)
			{
				this.description.Title = item != null ? item.Text : string.Empty;
			};
			base.CreateChildItems(parent);
		}
	}
}

namespace Telerik.WinControls.UI.Docking
{
	/// <summary>The list part of the selector: one row per item, the selected row highlighted.</summary>
	public class DockableSelectorList : StripLayoutPanel
	{
		/// <summary>
		/// This collection is the source of truth; Children are rebuilt from it whenever it
		/// changes.
		/// </summary>
		private readonly RadItemCollection items = new RadItemCollection();
		private RadListViewItem selectedItem;

		public DockableSelectorList()
		{
			this.Orientation = Orientation.Vertical;
			this.Padding = new Padding(4);
			this.items.ItemsChanged += this.Items_ItemsChanged;
		}

		/// <summary>Raised when an item is clicked.</summary>
		public event RadListViewEventHandler ItemClicked;

		/// <summary>Raised when the selection moves to another item.</summary>
		public event RadListViewEventHandler ItemSelected;

		public RadItemCollection Items
		{
			get { return this.items; }
		}

		public RadListViewItem SelectedItem
		{
			get { return this.selectedItem; }
			set
			{
				// Setting the same item again does not repaint and raises no event.
				if (this.selectedItem == value)
				{
					return;
				}
				this.selectedItem = value;
				// Repaints so that PaintElement moves the highlight.
				this.Invalidate();
				if (this.ItemSelected != null)
				{
					// value may be null when the selection is cleared.
					this.ItemSelected(this, value);
				}
			}
		}

		public int SelectedIndex
		{
			// Returns -1 when nothing is selected.
			get { return this.selectedItem != null ? this.items.IndexOf(this.selectedItem) : -1; }
			// With 3 items, an index of 3 or -1 clears the selection, and 1 selects items[1]; an
			// item that is not a RadListViewItem also gives null.
			set { this.SelectedItem = value >= 0 && value < this.items.Count ? this.items[value] as RadListViewItem : null; }
		}

		private void Items_ItemsChanged(RadItemCollection changed, RadItem target, ItemsChangeOperation operation)
		{
			// Every change, whatever the operation, clears the children and re-adds all items in
			// collection order.
			this.Children.Clear();
			foreach (RadItem item in this.items)
			{
				this.Children.Add(item);
			}
			// A removed selected item is cleared through the field, so neither ItemSelected nor a
			// repaint follows and the title keeps its old text.
			if (this.selectedItem != null && !this.items.Contains(this.selectedItem))
			{
				this.selectedItem = null;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// The first item in collection order whose bounds contain the point wins; break stops
			// the search there.
			foreach (RadItem item in this.items)
			{
				RadListViewItem listItem = item as RadListViewItem;
				if (listItem != null && item.Bounds.Contains(e.Location))
				{
					// Selection is set before ItemClicked, so ItemSelected fires first on a
					// change; clicking the item already selected raises only ItemClicked.
					this.SelectedItem = listItem;
					if (this.ItemClicked != null)
					{
						this.ItemClicked(this, listItem);
					}
					break;
				}
			}
		}

		protected override void PaintElement(Graphics graphics)
		{
			// The highlight is drawn only for an item currently placed among this panel's
			// children.
			if (this.selectedItem != null && this.selectedItem.Parent == this)
			{
				graphics.FillRectangle(SystemBrushes.Highlight, this.selectedItem.Bounds);
			}
		}
	}

	/// <summary>The title and description of the selected window.</summary>
	public class DockableSelectorDescription : StripLayoutPanel
	{
		private readonly TextPrimitive title = new TextPrimitive();
		private readonly TextPrimitive description = new TextPrimitive();

		public DockableSelectorDescription()
		{
			this.Orientation = Orientation.Vertical;
			this.Padding = new Padding(4);
			// The title is the bold variant of the default control font; the description keeps the
			// default font.
			this.title.Font = new Font(Control.DefaultFont, FontStyle.Bold);
			this.Children.Add(this.title);
			this.Children.Add(this.description);
		}

		public string Title
		{
			get { return this.title.Text; }
			set { this.title.Text = value; }
		}

		public string Description
		{
			get { return this.description.Text; }
			set { this.description.Text = value; }
		}
	}
}
