// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// Items: elements with text, a click and accessibility data; the typed item collection; the root.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	/// <summary>Whether Click is raised when the button is pressed or when it is released over the item (Hover: on neither).</summary>
	public enum ClickMode
	{
		Release,
		Press,
		Hover,
	}

	public enum ItemsChangeOperation
	{
		InsertedAt,
		Removed,
		Set,
		Cleared,
	}

	public delegate void ItemChangedDelegate(RadItemCollection changed, RadItem target, ItemsChangeOperation operation);

	/// <summary>A list of items that reports every change through ItemsChanged.</summary>
	public partial class RadItemCollection : Collection<RadItem>
	{
		public event ItemChangedDelegate ItemsChanged;

		public void AddRange(params RadItem[] items)
		{
			foreach (RadItem item in items)
			{
				this.Add(item);
			}
		}

		protected override void InsertItem(int index, RadItem item)
		{
			base.InsertItem(index, item);
			this.OnItemsChanged(item, ItemsChangeOperation.InsertedAt);
		}

		protected override void RemoveItem(int index)
		{
			RadItem item = this[index];
			base.RemoveItem(index);
			this.OnItemsChanged(item, ItemsChangeOperation.Removed);
		}

		protected override void SetItem(int index, RadItem item)
		{
			base.SetItem(index, item);
			this.OnItemsChanged(item, ItemsChangeOperation.Set);
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			this.OnItemsChanged(null, ItemsChangeOperation.Cleared);
		}

		private void OnItemsChanged(RadItem item, ItemsChangeOperation operation)
		{
			ItemChangedDelegate handler = this.ItemsChanged;
			if (handler != null)
			{
				handler(this, item, operation);
			}
		}
	}

	/// <summary>An element that the user acts on: it has a text and raises Click.</summary>
	public partial class RadItem : RadElement
	{
		private string text = string.Empty;

		public event EventHandler TextChanged;

		public virtual string Text
		{
			get { return this.text; }
			set
			{
				if (this.text != value)
				{
					this.text = value;
					this.OnTextChanged(EventArgs.Empty);
				}
			}
		}

		public ClickMode ClickMode { get; set; }

		public string ToolTipText { get; set; }

		public string AccessibleName { get; set; }

		public string AccessibleDescription { get; set; }

		public AccessibleRole AccessibleRole { get; set; }

		protected virtual void OnTextChanged(EventArgs e)
		{
			this.InvalidateLayout();
			EventHandler handler = this.TextChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>Raises Click as a mouse click would (used by the menus).</summary>
		internal void PerformClick()
		{
			this.CallClick(EventArgs.Empty);
		}
	}

	/// <summary>The root of a control's element tree; it takes the control's client area.</summary>
	public partial class RootRadElement : RadItem
	{
		public Padding BorderThickness { get; set; }
	}
}
