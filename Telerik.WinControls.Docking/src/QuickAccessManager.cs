using System;
using System.Windows.Forms;
using Telerik.WinControls.Docking.Assistance;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// The CTRL+TAB navigator of a docking manager: while CTRL is held, TAB opens the window
	/// selector over the manager's form and moves to the next window; releasing CTRL closes the
	/// selector and activates the chosen window. It watches the application's key messages.
	/// </summary>
	internal class QuickAccessManager : IMessageFilter, IDisposable
	{
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_KEYUP = 0x0101;

		private readonly DockingManager manager;
		private DefaultDockableSelector selector;

		public QuickAccessManager(DockingManager manager)
		{
			this.manager = manager;
		}

		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg != WM_KEYDOWN && m.Msg != WM_KEYUP)
			{
				return false;
			}
			Keys key = (Keys)((int)m.WParam & (int)Keys.KeyCode);
			bool selectorShown = this.selector != null && !this.selector.IsDisposed && this.selector.IsVisible;

			if (m.Msg == WM_KEYUP && key == Keys.ControlKey && selectorShown)
			{
				this.selector.HideSelector(true);
				return false;
			}

			if (m.Msg == WM_KEYDOWN && key == Keys.Tab && (Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				Form form = this.manager.FindForm();
				if (!this.manager.UseQuickNavigator || this.manager.IsDisposed || form == null || !form.ContainsFocus)
				{
					return false;
				}
				if (!selectorShown)
				{
					if (this.selector == null || this.selector.IsDisposed)
					{
						this.selector = new DefaultDockableSelector();
						this.selector.SetDockingManager(this.manager);
					}
					this.selector.ShowSelector(form);
				}
				this.selector.OnSelectNextWindow();
				return true;
			}
			return false;
		}

		public void Dispose()
		{
			if (this.selector != null)
			{
				this.selector.Dispose();
				this.selector = null;
			}
		}
	}
}
