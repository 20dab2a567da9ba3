/*
 * Internal flags that pick which tabbed document context menu commands apply; they combine with
 * bitwise OR, and None is zero.
 */
using System;

namespace Telerik.WinControls.Docking.Enumerations
{
	[System.Flags]
	enum TabbedDocumentContextCommandTypes
	{
		None = 0,
		Close = 0x01,
		CloseAllButThis = 0x02,
		CloseAllDocuments = 0x04,
		ToolWindowCommands = 0x08,
		NewHorizontalTabGroup = 0x10,
		NewVerticalTabGroup = 0x20,
		MoveToPreviousTabGroup = 0x40,
		MoveToNextTabGroup = 0x80,	
	}
}
