/*
 * Contract for a dockable window: its state, type, position, owning manager and site, ID, text,
 * description and image, an Activated event, an Activate method, and separate preferred sizes for
 * docked and floating layout.
 */
using System;
using System.Drawing;
using Telerik.WinControls.Docking;

namespace Telerik.WinControls.Docking
{
	public interface IDockable : ILayoutController
	{
		event EventHandler Activated;

		DockState DockState { get; set; }
		DockType DockType { get; }
		DockPosition DockPosition { get; set; }

		IDockManager DockManager { get; }
		IDockingSite DockingSite { get; }

		Guid ID { get; set; }
		string Text { get; set; }

		string Description { get; set; }

		Size PreferredDockSize { get; set; }
		Size PreferredFloatSize { get; set; }

		Image Image { get; set; }

		void Activate();
	}
}
