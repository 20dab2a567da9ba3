// Stand-in for the Telerik WinControls UI controls, written from the call sites in this repository only.
// Tab pages with WinForms content: each tab item owns a content panel, and RadTabStrip shows the
// panel of the selected tab over its content area. A strip selects its first tab when tabs are added.
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
	public enum TabScrollButtonsPosition
	{
		BothSides,
	}

	public enum TabBaseStretchMode
	{
		StretchToTabsArea,
	}

	/// <summary>The panel of a tab page; it may have a transparent back color.</summary>
	internal class TabContentPanel : Panel
	{
		public TabContentPanel()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
	}

	/// <summary>
	/// The first child of a tab is a fill primitive that covers the whole tab; the tab's own
	/// painting shows through while the fill has no back color.
	/// </summary>
	public partial class TabItem
	{
		private Panel contentPanel;
		private FillPrimitive fillPrimitive;

		/// <summary>The WinForms controls of the tab page; a strip shows it while the tab is selected.</summary>
		public Panel ContentPanel
		{
			get
			{
				if (this.contentPanel == null)
				{
					this.contentPanel = new TabContentPanel();
					this.contentPanel.Visible = false;
				}
				return this.contentPanel;
			}
		}

		/// <summary>The control that hosts the page in the strip: the content panel itself.</summary>
		public Panel ContentPanelHost
		{
			get { return this.ContentPanel; }
		}

		internal bool HasContentPanel
		{
			get { return this.contentPanel != null; }
		}

		/// <summary>Called by the constructor, so that the fill is the first child from the start.</summary>
		private void AddFillPrimitive()
		{
			this.fillPrimitive = new FillPrimitive();
			this.Children.Add(this.fillPrimitive);
		}

		public override void PerformLayoutCore(RadElement affectedElement)
		{
			base.PerformLayoutCore(affectedElement);
			this.fillPrimitive.SetBounds(new Rectangle(Point.Empty, this.Size));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.contentPanel != null)
			{
				this.contentPanel.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	public partial class RadTabStripElement
	{
		/// <summary>Stored only: the stand-in shows no scroll buttons.</summary>
		public TabScrollButtonsPosition TabScrollButtonsPosition { get; set; }

		/// <summary>Stored only.</summary>
		public TabBaseStretchMode StretchBaseMode { get; set; }
	}

	public partial class RadTabStrip
	{
		public RadTabStrip()
		{
			this.TabStripElement.Items.ItemsChanged += this.Items_ItemsChanged;
			this.TabStripElement.TabSelected += this.TabStripElement_TabSelected;
		}

		public event TabEventHandler TabSelected
		{
			add { this.TabStripElement.TabSelected += value; }
			remove { this.TabStripElement.TabSelected -= value; }
		}

		public event TabCancelEventHandler TabSelecting
		{
			add { this.TabStripElement.TabSelecting += value; }
			remove { this.TabStripElement.TabSelecting -= value; }
		}

		public TabScrollButtonsPosition TabScrollButtonsPosition
		{
			get { return this.TabStripElement.TabScrollButtonsPosition; }
			set { this.TabStripElement.TabScrollButtonsPosition = value; }
		}

		/// <summary>Stored only.</summary>
		public int ScrollOffsetStep { get; set; }

		/// <summary>Nothing to suspend: the strip updates at once.</summary>
		public void SuspendUpdate()
		{
		}

		public void ResumeUpdate()
		{
		}

		/// <summary>Adds the pages of new tabs and selects the first tab when none is selected.</summary>
		private void Items_ItemsChanged(RadItemCollection changed, RadItem target, ItemsChangeOperation operation)
		{
			foreach (RadItem item in this.Items)
			{
				TabItem tab = item as TabItem;
				if (tab != null && !this.Controls.Contains(tab.ContentPanel))
				{
					tab.ContentPanel.Visible = false;
					this.Controls.Add(tab.ContentPanel);
				}
			}
			foreach (Control control in new System.Collections.ArrayList(this.Controls))
			{
				if (control is TabContentPanel && !this.OwnsPanel(control))
				{
					this.Controls.Remove(control);
				}
			}
			if (this.SelectedTab == null)
			{
				foreach (RadItem item in this.Items)
				{
					TabItem tab = item as TabItem;
					if (tab != null && tab.Visibility != ElementVisibility.Collapsed)
					{
						this.SelectedTab = tab;
						break;
					}
				}
			}
			this.ShowSelectedPage();
		}

		private bool OwnsPanel(Control panel)
		{
			foreach (RadItem item in this.Items)
			{
				TabItem tab = item as TabItem;
				if (tab != null && tab.HasContentPanel && tab.ContentPanel == panel)
				{
					return true;
				}
			}
			return false;
		}

		private void TabStripElement_TabSelected(object sender, TabEventArgs args)
		{
			this.ShowSelectedPage();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			this.ShowSelectedPage();
		}

		/// <summary>Lays the tabs out and puts the selected tab's page over the content area; the other pages are hidden.</summary>
		private void ShowSelectedPage()
		{
			this.PerformElementLayout();
			RadElement content = this.TabStripElement.TabContent;
			Rectangle bounds = new Rectangle(content.LocationToControl(), content.Size);
			bounds.Inflate(-1, -1);
			foreach (RadItem item in this.Items)
			{
				TabItem tab = item as TabItem;
				if (tab == null || !tab.HasContentPanel)
				{
					continue;
				}
				if (tab == this.SelectedTab)
				{
					tab.ContentPanel.Bounds = bounds;
					tab.ContentPanel.Visible = true;
				}
				else
				{
					tab.ContentPanel.Visible = false;
				}
			}
		}
	}
}
