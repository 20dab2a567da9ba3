using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.WinControls.UI;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// The tabs of an auto-hide tab group; a tab added here belongs to that group. While the group
	/// is shown on an edge strip (it is in the strip's TabGroups), adding or removing a tab adds or
	/// removes its item on the strip too, and the strip is hidden when it is left without items.
	/// </summary>
	public class AutoHideTabCollection : Collection<AutoHideTab>
	{
		private AutoHideTabGroup owner;

		public AutoHideTabCollection(AutoHideTabGroup owner)
		{
			this.owner = owner;
		}

		private AutoHideContainer.AutoHideTabStrip ShowingStrip
		{
			get
			{
				AutoHideContainer.AutoHideTabStrip strip = this.owner.TabStrip;
				return strip != null && strip.TabGroups.Contains(this.owner) ? strip : null;
			}
		}

		protected override void InsertItem(int index, AutoHideTab item)
		{
			base.InsertItem(index, item);
			item.AutoHideTabGroup = this.owner;
			AutoHideContainer.AutoHideTabStrip strip = this.ShowingStrip;
			if (strip != null)
			{
				AutoHideTabGroupCollection.AutoHideTabItem tabItem = new AutoHideTabGroupCollection.AutoHideTabItem(item.Content.Text, strip.Dock);
				tabItem.Tag = item;
				tabItem.Image = ((IDockable)item.Content).Image;
				strip.Items.Add(tabItem);
				strip.Visible = true;
			}
		}

		protected override void RemoveItem(int index)
		{
			AutoHideTab tab = this[index];
			base.RemoveItem(index);
			AutoHideContainer.AutoHideTabStrip strip = this.ShowingStrip;
			if (strip != null)
			{
				List<RadItem> items = new List<RadItem>();
				foreach (RadItem item in strip.Items)
				{
					if (item.Tag == (object)tab)
					{
						items.Add(item);
					}
				}
				foreach (RadItem item in items)
				{
					strip.Items.Remove(item);
				}
				strip.Visible = strip.Items.Count > 0;
			}
		}

		protected override void SetItem(int index, AutoHideTab item)
		{
			base.SetItem(index, item);
			item.AutoHideTabGroup = this.owner;
		}
	}
}
