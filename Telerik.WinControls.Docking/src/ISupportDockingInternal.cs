/*
 * Internal hooks that set a dockable's manager, site and state and raise its activation and
 * closing events; RaiseClosing returns a bool as well as taking CancelEventArgs.
 */
using System;
using System.Windows.Forms;

namespace Telerik.WinControls.Docking
{
	interface ISupportDockingInternal
	{
		void SetDockManager(IDockManager manager);
		void SetDockingSite(IDockingSite site);
		void SetState(DockState state);

		void RaiseActivated(object sender, EventArgs e);
		void RaiseDeactivated(object sender, EventArgs e);
		bool RaiseClosing(object sender, System.ComponentModel.CancelEventArgs e);
		void RaiseClosed(object sender, EventArgs e);
	}
}
