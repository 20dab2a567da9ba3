// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// The window constants and the window calls the docking library uses, as managed code: there is
// no platform invoke, so the same code runs under Mono on X11.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	public static class NativeMethods
	{
		public const int WM_MOVE = 0x0003;
		public const int WM_CANCELMODE = 0x001F;
		public const int WM_MOUSEACTIVATE = 0x0021;
		public const int WM_CONTEXTMENU = 0x007B;
		public const int WM_NCHITTEST = 0x0084;
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		public const int WM_NCLBUTTONUP = 0x00A2;
		public const int WM_NCLBUTTONDBLCLK = 0x00A3;
		public const int WM_NCRBUTTONDOWN = 0x00A4;
		public const int WM_NCRBUTTONUP = 0x00A5;
		public const int WM_NCRBUTTONDBLCLK = 0x00A6;
		public const int WM_NCMBUTTONDOWN = 0x00A7;
		public const int WM_NCMBUTTONUP = 0x00A8;
		public const int WM_KEYDOWN = 0x0100;
		public const int WM_KEYUP = 0x0101;
		public const int WM_SYSKEYDOWN = 0x0104;
		public const int WM_SYSKEYUP = 0x0105;
		public const int WM_KEYLAST = 0x0108;
		public const int WM_MOUSEMOVE = 0x0200;
		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_LBUTTONUP = 0x0202;
		public const int WM_LBUTTONDBLCLK = 0x0203;
		public const int WM_RBUTTONDOWN = 0x0204;
		public const int WM_RBUTTONUP = 0x0205;
		public const int WM_MOUSELAST = 0x020D;

		public const int SWP_NOSIZE = 0x0001;
		public const int SWP_NOMOVE = 0x0002;
		public const int SWP_NOACTIVATE = 0x0010;
		public const int SWP_FRAMECHANGED = 0x0020;
		public const int SWP_SHOWWINDOW = 0x0040;
		public const int SWP_HIDEWINDOW = 0x0080;
		public const int SWP_DEFERERASE = 0x2000;

		public const int GWL_EXSTYLE = -20;
		public const int GWL_HWNDPARENT = -8;

		public static readonly HandleRef HWND_TOP = new HandleRef(null, IntPtr.Zero);
	}

	public static class NativeConstants
	{
		public enum GWL
		{
			GWL_HWNDPARENT = -8,
			GWL_EXSTYLE = -20,
		}

		public enum Messages
		{
			WM_NCLBUTTONDOWN = 0x00A1,
			WM_NCLBUTTONDBLCLK = 0x00A3,
			WM_NCRBUTTONDOWN = 0x00A4,
		}

		public enum NCHITTEST
		{
			HTCAPTION = 2,
		}
	}

	public static class SafeNativeMethods
	{
		/// <summary>Moves, sizes, shows, hides and raises a control as the flags say.</summary>
		public static bool SetWindowPos(HandleRef hWnd, HandleRef hWndInsertAfter, int x, int y, int cx, int cy, int flags)
		{
			Control control = Control.FromHandle(hWnd.Handle);
			if (control == null)
			{
				return false;
			}
			if ((flags & NativeMethods.SWP_NOMOVE) == 0)
			{
				control.Location = new System.Drawing.Point(x, y);
			}
			if ((flags & NativeMethods.SWP_NOSIZE) == 0)
			{
				control.Size = new System.Drawing.Size(cx, cy);
			}
			if ((flags & NativeMethods.SWP_SHOWWINDOW) != 0)
			{
				control.Visible = true;
			}
			if ((flags & NativeMethods.SWP_HIDEWINDOW) != 0)
			{
				control.Visible = false;
			}
			if (hWndInsertAfter.Handle == NativeMethods.HWND_TOP.Handle)
			{
				control.BringToFront();
			}
			return true;
		}
	}

	public static class UnsafeNativeMethods
	{
		/// <summary>GWL_HWNDPARENT makes the second form the owner of the first; other indexes are ignored.</summary>
		public static IntPtr SetWindowLong(HandleRef hWnd, int nIndex, HandleRef dwNewLong)
		{
			if (nIndex == NativeMethods.GWL_HWNDPARENT)
			{
				Form form = Control.FromHandle(hWnd.Handle) as Form;
				Form owner = Control.FromHandle(dwNewLong.Handle) as Form;
				if (form != null && owner != form)
				{
					form.Owner = owner;
				}
			}
			return IntPtr.Zero;
		}

		/// <summary>The handle of the control under a screen point, or zero.</summary>
		public static IntPtr WindowFromPoint(int x, int y)
		{
			Control control = TelerikHelper.ControlAtPoint(new System.Drawing.Point(x, y));
			return control != null ? control.Handle : IntPtr.Zero;
		}

		public static IntPtr GetActiveWindow()
		{
			Form form = Form.ActiveForm;
			return form != null ? form.Handle : IntPtr.Zero;
		}

		/// <summary>There is no window device context without platform invoke.</summary>
		public static IntPtr GetWindowDC(HandleRef hWnd)
		{
			return IntPtr.Zero;
		}
	}

	/// <summary>A system-wide mouse hook does not exist here: Install and Uninstall do nothing and HookInvoked is never raised.</summary>
	public partial class WindowsHook
	{
		public enum HookType
		{
			WH_MOUSE_LL = 14,
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct MSLLHOOKSTRUCT
		{
			public POINT pt;
			public int mouseData;
			public int flags;
			public int time;
			public IntPtr dwExtraInfo;
		}

		public delegate bool HookEventHandler(object sender, HookEventArgs e);

		public WindowsHook(HookType hookType)
		{
		}

		public event HookEventHandler HookInvoked;

		public void Install()
		{
		}

		public void Uninstall()
		{
		}
	}

	public partial class HookEventArgs : EventArgs
	{
		public IntPtr wParam;
		public IntPtr lParam;
	}
}
