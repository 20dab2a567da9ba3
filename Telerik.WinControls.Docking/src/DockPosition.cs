/*
 * Dock positions with one bit each, so sides can be combined with bitwise OR.
 */
using System;

namespace Telerik.WinControls.Docking
{
	[System.Flags]
	public enum DockPosition
	{
		Left = 0x01,
		Top = 0x02,
		Right = 0x04,
		Bottom = 0x08,
		Fill = 0x10,
		Default = 0x20,
	}
}
