using System;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// The data of the GroupAdded and GroupRemoved events of an auto-hide tab group collection.
	/// </summary>
	public class AutoHideTabGroupEventArgs : EventArgs
	{
		private AutoHideTabGroup tabGroup;

		public AutoHideTabGroupEventArgs(AutoHideTabGroup tabGroup)
		{
			this.tabGroup = tabGroup;
		}

		/// <summary>The group that was added or removed.</summary>
		public AutoHideTabGroup TabGroup
		{
			get { return this.tabGroup; }
		}
	}
}
