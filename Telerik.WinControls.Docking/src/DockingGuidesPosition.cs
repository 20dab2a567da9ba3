/*
 * Guide positions with single-bit values, although the enum has no Flags attribute.
 */
namespace Telerik.WinControls.Docking
{
	public enum DockingGuidesPosition
	{
		Left = 0x01,
		Top = 0x02,
		Right = 0x04,
		Bottom = 0x08,
		Center = 0x10,
		Default = 0x20,
	}
}
