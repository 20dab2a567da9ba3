/*
 * Styles for drawing drop hints, each a distinct power of two, plus one value for no target hints.
 */
namespace Telerik.WinControls.Docking
{
	public enum DockingHintsType
	{
		HalftoneFrame = 1,
		ReversibleFrame = 2,
		ReversibleRectangle = 4,
		TranslucentColorRectangle = 8,
		TranslucentGhostRectangle = 16,
		NoTargetHints = 32,
	}
}
