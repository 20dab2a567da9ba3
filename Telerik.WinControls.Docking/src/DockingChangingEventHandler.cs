/*
 * Handler signature for events that carry DockingChangingEventArgs.
 */
namespace Telerik.WinControls.Docking
{
	public delegate void DockingChangingEventHandler(object sender, DockingChangingEventArgs e);
}
