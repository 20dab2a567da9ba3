/*
 * Handler signature for events that carry DockTabChangedEventArgs.
 */
namespace Telerik.WinControls.Docking
{
	public delegate void DockTabChangedEventHandler(object sender, DockTabChangedEventArgs e);
}
