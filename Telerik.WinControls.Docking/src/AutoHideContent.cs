using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// The docking site of an auto-hide container: it fills the space the edge strips leave.
	/// </summary>
	[ToolboxItem(false)]
	public class AutoHideContent : DockSite
	{
		public AutoHideContent()
		{
			this.Dock = DockStyle.Fill;
		}
	}
}
