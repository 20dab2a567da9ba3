/*
 * Internal flags for host guides, target guides, both of them combined, or none at zero.
 */
using System;

namespace Telerik.WinControls.Docking
{
	[System.Flags]
	enum DockingGuidesType
	{
		HostGuides = 0x01,
		TargetGuides = 0x02,
		HostAndTargetGuides = HostGuides | TargetGuides,
		NoGuides = 0x00,
	}
}
