/*
 * Internal contract with MDI container and child flags, a parent form and the child forms.
 */
using System.Windows.Forms;

namespace Telerik.WinControls.Docking
{
	interface IMdiHost
	{
		bool IsMdiContainer { get; set; }
		bool IsMdiChild { get; }
		Form MdiParent { get; set; }
		Form[] MdiChildren { get; }
	}
}
