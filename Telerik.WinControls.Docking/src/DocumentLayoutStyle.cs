/*
 * Tabbed or multiple document layout with values 0x02 and 0x04, so an uninitialized zero value
 * matches neither member.
 */
namespace Telerik.WinControls.Docking
{
	public enum DocumentLayoutStyle
	{
		TabbedDocument = 0x02,
		MuiltipleDocument = 0x04
	}
}
