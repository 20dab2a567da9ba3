// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// Managed helpers: resources, the control under a screen point, drag feedback drawing, control
// snapshots, bitmap regions, and the borderless see-through form used as drag outline.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Telerik.WinControls.Helpers
{
	public enum TransparencyMode
	{
		/// <summary>Pixels of the given color are left out.</summary>
		Transparency,
	}
}

namespace Telerik.WinControls
{
	/// <summary>A borderless form that never takes focus, shown above the others (drag outlines and shims).</summary>
	public partial class RadShimControl : Form
	{
		public RadShimControl()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.TopMost = true;
			this.BackColor = SystemColors.Highlight;
			this.BackgroundImageLayout = ImageLayout.Stretch;
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}
	}

	public static class TelerikHelper
	{
		/// <summary>A shim form showing the image (or a plain highlight when null), half transparent.</summary>
		public static RadShimControl CreateOutlineForm1(Bitmap image)
		{
			RadShimControl form = new RadShimControl();
			form.Opacity = 0.5;
			if (image != null)
			{
				form.BackgroundImage = image;
				form.Size = image.Size;
			}
			return form;
		}

		/// <summary>The manifest resource stream, or null when the assembly has no such resource.</summary>
		public static Stream GetStreamFromResource(Assembly assembly, string resourceName)
		{
			return assembly.GetManifestResourceStream(resourceName);
		}

		/// <summary>The deepest visible control under a screen point, searching the open forms from the top; shim forms are passed over.</summary>
		public static Control ControlAtPoint(Point screenPoint)
		{
			FormCollection forms = Application.OpenForms;
			for (int i = forms.Count - 1; i >= 0; i--)
			{
				Form form = forms[i];
				if (form is RadShimControl || !form.Visible || form.IsDisposed || !form.Bounds.Contains(screenPoint) || IsHitTransparent(form, screenPoint))
				{
					continue;
				}
				Control current = form;
				while (true)
				{
					Control child = current.GetChildAtPoint(current.PointToClient(screenPoint), GetChildAtPointSkip.Invisible);
					if (child == null)
					{
						return current;
					}
					current = child;
				}
			}
			return null;
		}

		/// <summary>Whether the form answers the non-client hit test with "transparent" (-1), as see-through overlays do.</summary>
		private static bool IsHitTransparent(Form form, Point screenPoint)
		{
			const int WM_NCHITTEST = 0x0084;
			try
			{
				MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
				object[] args = new object[] { Message.Create(form.Handle, WM_NCHITTEST, IntPtr.Zero, (IntPtr)((screenPoint.Y << 16) | (screenPoint.X & 0xFFFF))) };
				wndProc.Invoke(form, args);
				return ((Message)args[0]).Result == new IntPtr(-1);
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	/// <summary>Drag feedback and snapshots, drawn with ControlPaint and DrawToBitmap.</summary>
	public static class TelerikPaintHelper
	{
		public static void FillReversibleRectangle(Rectangle rectangle)
		{
			ControlPaint.FillReversibleRectangle(rectangle, SystemColors.Highlight);
		}

		public static void DrawReversibleFrame(Rectangle rectangle)
		{
			ControlPaint.DrawReversibleFrame(rectangle, SystemColors.Highlight, FrameStyle.Thick);
		}

		public static void DrawWindowMoveFrame(Rectangle rectangle)
		{
			ControlPaint.DrawReversibleFrame(rectangle, SystemColors.ControlDark, FrameStyle.Thick);
		}

		/// <summary>The splitter feedback bar: a hatched bar over the control, erased by invalidating the same area.</summary>
		public static void DrawHalftoneLine(Control control, Rectangle rectangle)
		{
			if (control == null || control.IsDisposed || !control.IsHandleCreated)
			{
				return;
			}
			Rectangle screen = control.RectangleToScreen(rectangle);
			ControlPaint.FillReversibleRectangle(screen, SystemColors.ControlDark);
		}

		public static Bitmap GetControlBmp(Control control)
		{
			return GetControlBmp(control, new Rectangle(Point.Empty, control.Size));
		}

		/// <summary>A snapshot of the control, of the size of the given rectangle.</summary>
		public static Bitmap GetControlBmp(Control control, Rectangle rectangle)
		{
			int width = Math.Max(1, rectangle.Width);
			int height = Math.Max(1, rectangle.Height);
			Bitmap bitmap = new Bitmap(width, height);
			try
			{
				control.DrawToBitmap(bitmap, new Rectangle(0, 0, width, height));
			}
			catch (Exception)
			{
				// A control that cannot paint itself gives a blank snapshot.
			}
			return bitmap;
		}

		/// <summary>The region of the pixels that differ from the transparent color.</summary>
		public static Region GetRegionFromBmp(Bitmap bitmap, Color transparent, Helpers.TransparencyMode mode)
		{
			Region region = new Region(Rectangle.Empty);
			int key = transparent.ToArgb();
			for (int y = 0; y < bitmap.Height; y++)
			{
				int start = -1;
				for (int x = 0; x <= bitmap.Width; x++)
				{
					bool opaque = x < bitmap.Width && bitmap.GetPixel(x, y).ToArgb() != key;
					if (opaque && start < 0)
					{
						start = x;
					}
					else if (!opaque && start >= 0)
					{
						region.Union(new Rectangle(start, y, x - start, 1));
						start = -1;
					}
				}
			}
			return region;
		}

		/// <summary>The window's bounds on the screen.</summary>
		public static Rectangle GetWindowRect(Control control)
		{
			return control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
		}
	}
}
