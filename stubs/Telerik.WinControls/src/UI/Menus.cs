// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// Menu items and the drop-down menu; the menu is shown through a WinForms ContextMenuStrip built
// from the items each time it opens.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
	public partial class RadMenuItemBase : RadButtonItem
	{
		public bool IsChecked { get; set; }

		/// <summary>Stored only.</summary>
		public RadElement MenuElement { get; set; }

		/// <summary>Stored only.</summary>
		public object Owner { get; set; }
	}

	public partial class RadMenuItem : RadMenuItemBase
	{
		public RadMenuItem()
		{
		}

		public RadMenuItem(string text)
		{
			this.Text = text;
		}
	}

	public partial class RadMenuSeparatorItem : RadMenuItemBase
	{
	}

	/// <summary>A menu of items; Show builds a ContextMenuStrip from the items that are not collapsed.</summary>
	[ToolboxItem(false)]
	public partial class RadDropDownMenu : RadControl
	{
		private readonly RadItemCollection items;
		private ContextMenuStrip strip;

		public RadDropDownMenu()
			: this(new RadItemCollection())
		{
		}

		internal RadDropDownMenu(RadItemCollection items)
		{
			this.items = items;
		}

		public event CancelEventHandler DropDownOpening;

		public RadItemCollection Items
		{
			get { return this.items; }
		}

		protected virtual void OnDropDownOpening(CancelEventArgs args)
		{
			CancelEventHandler handler = this.DropDownOpening;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		/// <summary>Opens the menu at a point in screen coordinates.</summary>
		public void Show(Point location)
		{
			CancelEventArgs args = new CancelEventArgs();
			this.OnDropDownOpening(args);
			if (args.Cancel)
			{
				return;
			}
			if (this.strip != null)
			{
				this.strip.Dispose();
			}
			this.strip = BuildStrip(this.items);
			if (this.strip.Items.Count > 0)
			{
				this.strip.Show(location);
			}
		}

		/// <summary>Opens the menu beside an item, offset along it.</summary>
		public void Show(RadItem item, int offset, RadDirection direction)
		{
			Point location;
			switch (direction)
			{
				case RadDirection.Up:
					location = new Point(offset, 0);
					break;
				case RadDirection.Left:
					location = new Point(0, offset);
					break;
				case RadDirection.Right:
					location = new Point(item.Size.Width, offset);
					break;
				default:
					location = new Point(offset, item.Size.Height);
					break;
			}
			this.Show(item.PointToScreen(location));
		}

		private static ContextMenuStrip BuildStrip(RadItemCollection items)
		{
			ContextMenuStrip strip = new ContextMenuStrip();
			foreach (RadItem item in items)
			{
				if (item.Visibility == ElementVisibility.Collapsed)
				{
					continue;
				}
				if (item is RadMenuSeparatorItem)
				{
					strip.Items.Add(new ToolStripSeparator());
					continue;
				}
				RadButtonItem buttonItem = item as RadButtonItem;
				ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text, buttonItem != null ? buttonItem.Image : null);
				menuItem.Enabled = item.Enabled;
				RadMenuItemBase menuItemBase = item as RadMenuItemBase;
				menuItem.Checked = menuItemBase != null && menuItemBase.IsChecked;
				RadItem target = item;
				menuItem.Click += delegate { target.PerformClick(); };
				strip.Items.Add(menuItem);
			}
			return strip;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.strip != null)
			{
				this.strip.Dispose();
				this.strip = null;
			}
			base.Dispose(disposing);
		}
	}
}
