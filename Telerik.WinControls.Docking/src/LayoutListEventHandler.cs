/*
 * Handler signature for events that carry LayoutListEventArgs.
 */
namespace Telerik.WinControls.Docking
{
	public delegate void LayoutListEventHandler(object sender, LayoutListEventArgs e);
}
