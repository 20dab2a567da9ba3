/*
 * Kinds of change to a layout list, including a change of active element and Clear.
 */
namespace Telerik.WinControls.Docking
{
	public enum LayoutListChangeType
	{
		Add,
		AddRange,
		Insert,
		Remove,
		RemoveAt,
		ActiveElement,
		Clear,
	}
}
