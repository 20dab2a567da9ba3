/*
 * Handler signature for events that carry AutoHideTabGroupEventArgs.
 */
namespace Telerik.WinControls.Docking
{
	public delegate void AutoHideTabGroupHandler(object sender, AutoHideTabGroupEventArgs e);
}
