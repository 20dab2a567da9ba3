using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Docking.Assistance;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// Shows the docking guides while a window is dragged: four host guides in the middle of the
	/// manager's edges (they dock at an edge of the manager) and a centre guide over the target
	/// under the mouse (it docks beside or into that target). It reports the guide under the
	/// mouse as a docking position and target.
	/// </summary>
	internal class DockingGuidesManager : IDisposable
	{
		private const int GUIDE_OFFSET = 8;

		private readonly DockingManager manager;
		private readonly DragDockManager dragManager;
		private DockingGuidesForm leftGuide;
		private DockingGuidesForm topGuide;
		private DockingGuidesForm rightGuide;
		private DockingGuidesForm bottomGuide;
		private DockingGuidesForm centerGuide;
		private IDockTarget centerTarget;
		private string themeName = string.Empty;

		public DockingGuidesManager(DockingManager manager, DragDockManager dragManager)
		{
			this.manager = manager;
			this.dragManager = dragManager;
		}

		/// <summary>Stored for the guides; the guide images do not depend on it.</summary>
		public string ThemeName
		{
			get { return this.themeName; }
			set { this.themeName = value; }
		}

		private DockingGuidesForm[] HostGuides
		{
			get { return new DockingGuidesForm[] { this.leftGuide, this.topGuide, this.rightGuide, this.bottomGuide }; }
		}

		/// <summary>The guide under the mouse as a position and target; null when the mouse is over no guide.</summary>
		public DockingGuidesInfo DockingGuidesInfo
		{
			get
			{
				foreach (DockingGuidesForm guide in this.HostGuides)
				{
					if (IsShown(guide) && guide.IsMouseOver)
					{
						return new DockingGuidesInfo(guide.DockPosition, null);
					}
				}
				if (IsShown(this.centerGuide) && this.centerGuide.IsMouseOver && this.centerGuide.DockPosition != DockPosition.Default)
				{
					return new DockingGuidesInfo(this.centerGuide.DockPosition, this.centerTarget);
				}
				return null;
			}
		}

		public DockPosition GetDockingPosition()
		{
			DockingGuidesInfo info = this.DockingGuidesInfo;
			return info != null ? info.DockPosition : DockPosition.Default;
		}

		private static bool IsShown(DockingGuidesForm guide)
		{
			return guide != null && guide.IsValid && guide.Visible;
		}

		private static DockingGuidesForm EnsureGuide(DockingGuidesForm guide, DockPosition position)
		{
			if (guide == null || !guide.IsValid)
			{
				guide = new DockingGuidesForm(position);
			}
			return guide;
		}

		/// <summary>Creates the guide windows that do not exist yet.</summary>
		public void InitializeDockingGuides()
		{
			this.leftGuide = EnsureGuide(this.leftGuide, DockPosition.Left);
			this.topGuide = EnsureGuide(this.topGuide, DockPosition.Top);
			this.rightGuide = EnsureGuide(this.rightGuide, DockPosition.Right);
			this.bottomGuide = EnsureGuide(this.bottomGuide, DockPosition.Bottom);
			this.centerGuide = EnsureGuide(this.centerGuide, DockPosition.Fill);
		}

		public bool IsDisplayingGuides(DockingGuidesType type)
		{
			bool shown = false;
			if ((type & DockingGuidesType.HostGuides) != 0)
			{
				foreach (DockingGuidesForm guide in this.HostGuides)
				{
					shown |= IsShown(guide);
				}
			}
			if ((type & DockingGuidesType.TargetGuides) != 0)
			{
				shown |= IsShown(this.centerGuide);
			}
			return shown;
		}

		/// <summary>Host guides go to the middle of the manager's edges, the centre guide to the middle of the target under the mouse.</summary>
		public void ShowDockingGuides(DockingGuidesType type)
		{
			this.InitializeDockingGuides();
			if ((type & DockingGuidesType.HostGuides) != 0 && this.manager.IsHandleCreated)
			{
				Rectangle area = this.manager.RectangleToScreen(this.manager.ClientRectangle);
				ShowAt(this.leftGuide, new Point(area.Left + GUIDE_OFFSET, area.Top + (area.Height - this.leftGuide.Height) / 2));
				ShowAt(this.topGuide, new Point(area.Left + (area.Width - this.topGuide.Width) / 2, area.Top + GUIDE_OFFSET));
				ShowAt(this.rightGuide, new Point(area.Right - GUIDE_OFFSET - this.rightGuide.Width, area.Top + (area.Height - this.rightGuide.Height) / 2));
				ShowAt(this.bottomGuide, new Point(area.Left + (area.Width - this.bottomGuide.Width) / 2, area.Bottom - GUIDE_OFFSET - this.bottomGuide.Height));
			}
			if ((type & DockingGuidesType.TargetGuides) != 0)
			{
				DockLayoutInfo target = this.dragManager.DefaultDockTarget;
				Control control = target != null ? target.DockTargetControl : null;
				if (control == null || control.IsDisposed || !control.IsHandleCreated)
				{
					this.HideDockingGuides(DockingGuidesType.TargetGuides);
					return;
				}
				this.centerTarget = target.DockTarget;
				Rectangle area = control.RectangleToScreen(control.ClientRectangle);
				ShowAt(this.centerGuide, new Point(area.Left + (area.Width - this.centerGuide.Width) / 2, area.Top + (area.Height - this.centerGuide.Height) / 2));
			}
		}

		private static void ShowAt(DockingGuidesForm guide, Point location)
		{
			guide.Location = location;
			if (!guide.Visible)
			{
				guide.Show();
			}
		}

		public void HideDockingGuides(DockingGuidesType type)
		{
			if ((type & DockingGuidesType.HostGuides) != 0)
			{
				foreach (DockingGuidesForm guide in this.HostGuides)
				{
					if (IsShown(guide))
					{
						guide.Hide();
					}
				}
			}
			if ((type & DockingGuidesType.TargetGuides) != 0)
			{
				if (IsShown(this.centerGuide))
				{
					this.centerGuide.Hide();
				}
				this.centerTarget = null;
			}
		}

		/// <summary>During a drag: the host guides stay up, and the centre guide follows the target under the mouse.</summary>
		public void ProcessDockingGuides()
		{
			DockLayoutInfo current = this.dragManager.DefaultDockTarget;
			DockLayoutInfo previous = this.dragManager.PreviousDockTarget;
			bool targetChanged = current == null || previous == null || current.CompareTo(previous) != 0;
			if (!this.IsDisplayingGuides(DockingGuidesType.HostGuides))
			{
				this.ShowDockingGuides(DockingGuidesType.HostGuides);
			}
			if (targetChanged && !(IsShown(this.centerGuide) && this.centerGuide.IsMouseOver))
			{
				this.ShowDockingGuides(DockingGuidesType.TargetGuides);
			}
		}

		public void Dispose()
		{
			foreach (DockingGuidesForm guide in new DockingGuidesForm[] { this.leftGuide, this.topGuide, this.rightGuide, this.bottomGuide, this.centerGuide })
			{
				if (guide != null && guide.IsValid)
				{
					guide.Dispose();
				}
			}
		}
	}
}
