/*
 * Internal contract that exposes the default and the previous dock target as layout info.
 */
namespace Telerik.WinControls.Docking
{
	interface IDragDockManager
	{
		DockLayoutInfo DefaultDockTarget { get; }
		DockLayoutInfo PreviousDockTarget { get; }
	}
}
