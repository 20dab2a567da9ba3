using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// One auto-hidden window: its content control, the layout list it came from, the group it
	/// belongs to and the size of the panel it slides out in.
	/// </summary>
	public class AutoHideTab
	{
		private Control content;
		private AutoHideTabGroup tabGroup;
		private LayoutList layoutList;
		private Size hiddenSize = Size.Empty;

		public AutoHideTab(Control content)
		{
			this.content = content;
		}

		public Control Content
		{
			get { return this.content; }
		}

		/// <summary>The group whose Tabs hold this tab; set when the tab is added to them.</summary>
		public AutoHideTabGroup AutoHideTabGroup
		{
			get { return this.tabGroup; }
			internal set { this.tabGroup = value; }
		}

		public LayoutList LayoutList
		{
			get { return this.layoutList; }
			set { this.layoutList = value; }
		}

		/// <summary>The size of the slide-out panel; empty means a third of the container.</summary>
		public Size HiddenSize
		{
			get { return this.hiddenSize; }
			set { this.hiddenSize = value; }
		}
	}
}
