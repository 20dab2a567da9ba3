/*
 * Contract for a window selector that is given a dock manager, shown over an owner form and hidden
 * with a choice of whether to select a window.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Telerik.WinControls.Docking.Assistance
{
	public interface IDockableSelector : IDisposable
	{
		void SetDockingManager(IDockManager manager);
		void ShowSelector(Form owner);
		void HideSelector(bool selectWindow);
		void OnSelectWindow();
		void OnSelectNextWindow();
		bool IsVisible { get; }
		Rectangle FormBounds { get; }
	}
}
