/*
 * Handler signature for events that carry DockingChangedEventArgs.
 */
namespace Telerik.WinControls.Docking
{
	public delegate void DockingChangedEventHandler(object sender, DockingChangedEventArgs e);
}
