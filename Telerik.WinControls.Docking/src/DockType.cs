/*
 * Two window kinds, with ToolWindow as the zero default and Document as the other.
 */
namespace Telerik.WinControls.Docking
{
	public enum DockType
	{
		ToolWindow = 0,
		Document = 1,
	}
}
