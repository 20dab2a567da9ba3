/*
 * Site kinds as single bits, with Default at int.MinValue, which sets only the sign bit and shares
 * no bit with them.
 */
namespace Telerik.WinControls.Docking
{
	public enum DockingSiteType
	{
		HostContainerSite = 0x01,
		FloatingContainerSite = 0x02,
		MDIRootSite = 0x04,
		Default = int.MinValue,
	}
}
