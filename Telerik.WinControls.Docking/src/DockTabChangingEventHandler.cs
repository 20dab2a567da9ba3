/*
 * Handler signature for events that carry DockTabChangingEventArgs.
 */
namespace Telerik.WinControls.Docking
{
	public delegate void DockTabChangingEventHandler(object sender, DockTabChangingEventArgs e);
}
