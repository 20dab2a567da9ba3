/*
 * Docking states as flags, where each member except Default and Document owns its own single bit.
 */
using System;

namespace Telerik.WinControls.Docking
{
	[System.Flags]
	public enum DockState
	{
		Floating			= 0x0001,
		Docked				= 0x0002,
		TabbedDocument		= 0x0004,
		AutoHide			= 0x0008,
		Hidden				= 0x0010,
		/// <summary>
		/// Default is zero, so HasFlag(DockState.Default) is true for every value.
		/// </summary>
		Default				= 0x0000,
		FloatingDockableAlike	= 0x0020,
		FloatingDocumentAlike	= 0x0040,
		DockedDocumentAlike		= 0x0080,
		FloatingDockableDocumentAlike = 0x0100,
		None				= 0x0200,
		Unknown				= 0x0400,
		/// <summary>
		/// Document has the same value as TabbedDocument, so the two compare equal and cannot be
		/// told apart.
		/// </summary>
		Document			= TabbedDocument,
		DockedLeft			= 0x0800,
	}
}
