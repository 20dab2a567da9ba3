namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// The auto-hide tabs of one layout list: they sit together on one edge strip of the
	/// auto-hide container. Tag holds the layout list the group stands for.
	/// </summary>
	public class AutoHideTabGroup
	{
		private AutoHideTabCollection tabs;
		private AutoHideContainer.AutoHideTabStrip tabStrip;
		private object tag;

		public AutoHideTabGroup()
		{
			this.tabs = new AutoHideTabCollection(this);
		}

		public AutoHideTabCollection Tabs
		{
			get { return this.tabs; }
		}

		/// <summary>The edge strip that shows the group's tabs.</summary>
		internal AutoHideContainer.AutoHideTabStrip TabStrip
		{
			get { return this.tabStrip; }
			set { this.tabStrip = value; }
		}

		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}
	}
}
