using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using Telerik.WinControls.Docking;

namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// Represents a class that contains information about a target DockingGuide.
	/// </summary>
	public class DockLayoutInfo : IDockTarget, IDropTarget, ILayoutPresenter, IComparable
	{
		/// <summary>
		/// Gets the empty DockLayoutInfo structure.
		/// </summary>
		public static readonly DockLayoutInfo Empty = new DockLayoutInfo();

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		public DockLayoutInfo() : this(Control.MousePosition, null)
		{
		}

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		/// <param name="dockingManager">The docking manager.</param>
		public DockLayoutInfo(IDockManager dockingManager) : this(Control.MousePosition, dockingManager)
		{
		}

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		/// <param name="mousePosition">The mouse position.</param>
		public DockLayoutInfo(Point mousePosition) : this(mousePosition, null)
		{
		}

		/// <summary>
		/// Until Initialize runs, the position is Default, the bounds are empty and the target is
		/// null.
		/// </summary>
		Point mousePosition;
		DockPosition sugestedDockPosition = DockPosition.Default;
		Rectangle sugestedDockPositionScreenBounds;
		Rectangle dockTargetScreenBounds;
		Control dockTargetControl;
		IDockTarget dockTarget;
		IDockManager dockManager;
		bool isOverServiceArea = false;

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		/// <param name="dockingManager">The docking manager.</param>
		/// <param name="mousePosition">The mouse position.</param>
		public DockLayoutInfo(Point mousePosition, IDockManager dockingManager)
		{
			this.dockManager = dockingManager;
			this.mousePosition = mousePosition;

			// Without a manager no hit testing is done, and the info carries only the mouse
			// position.
			if (this.dockManager != null)
			{
				Initialize();
			}
		}

		internal static Rectangle GetDockingScreenBounds(Control control, DockPosition dockingPosition)
		{
			Rectangle dockArea = control.RectangleToScreen(control.DisplayRectangle);
			
			return GetDockingScreenBounds(dockArea, dockingPosition);
		}

		/// <summary>
		/// Left and Top take the first half of the area. Right and Bottom take the last half, and
		/// Fill and Default return the whole area. Example: for area (100,50,300,200), Right gives
		/// (250,50,150,200) and Bottom gives (100,150,300,100). With width 301, Right is 150 wide
		/// starting at 251, so it stays flush with the right edge.
		/// </summary>
		internal static Rectangle GetDockingScreenBounds(Rectangle dockArea, DockPosition dockingPosition)
		{
			Rectangle dockBounds = dockArea;
			Size dockSize = dockArea.Size;
			Point location = dockArea.Location;
		
			int dockAreaWidth2 = dockArea.Size.Width / 2;
			int dockAreaHeight2 = dockArea.Size.Height / 2;
			
			switch (dockingPosition)
			{
				case DockPosition.Left:
					dockSize.Width = dockAreaWidth2;
					break;
				case DockPosition.Top:
					dockSize.Height = dockAreaHeight2;
					break;
				case DockPosition.Right:
					dockSize.Width = dockAreaWidth2;
					location.X = dockArea.Location.X + (dockArea.Size.Width - dockAreaWidth2);
					break;
				case DockPosition.Bottom:
					dockSize.Height = dockAreaHeight2;
					location.Y = dockArea.Location.Y + (dockArea.Size.Height - dockAreaHeight2);
					break;
				case DockPosition.Fill:	
					break;
				case DockPosition.Default:
					break;
			}

			if (dockBounds.Size != dockSize)
			{
				dockBounds.Size = dockSize;
			}

			if (dockBounds.Location != location)
			{
				dockBounds.Location = location;
			}

			return dockBounds;
		}

		internal static Rectangle GetDockingTargetScreenBounds(Control control)
		{
			// Uses the client rectangle, whereas GetDockingScreenBounds uses DisplayRectangle.
			return control.RectangleToScreen(control.ClientRectangle);
		}

		internal static DockPosition GetDockingPosition(Rectangle dockArea, Point mousePosition)
		{
			// dm1 and dm2 count how many double margins fit, and a count of 1 is reset to 0. Hit
			// testing therefore needs the area to be at least four margins wide or tall. Example:
			// with a 20-pixel margin, width 80 gives 2 and qualifies, while width 79 gives 1,
			// reset to 0.
			int dm1 = dockArea.Width / (2 * DockingManager.dockPositionMargin.Width);
			dm1 = dm1 <= 1 ? 0 : dm1;
			int dm2 = dockArea.Height / (2 * DockingManager.dockPositionMargin.Height);
			dm2 = dm2 <= 1 ? 0 : dm2;

			if (!dockArea.IsEmpty && dockArea.Contains(mousePosition) && (dm1 > 1 || dm2 > 1))
			{
				Rectangle leftArea = new Rectangle(dockArea.X, dockArea.Y, DockingManager.dockPositionMargin.Width, dockArea.Height);
				Rectangle rightArea = new Rectangle(dockArea.Right - DockingManager.dockPositionMargin.Width, dockArea.Y, 
					DockingManager.dockPositionMargin.Width, dockArea.Height);
				Rectangle topArea = new Rectangle(dockArea.X, dockArea.Y, dockArea.Width, DockingManager.dockPositionMargin.Height);
				Rectangle bottomArea = new Rectangle(dockArea.X, dockArea.Bottom - DockingManager.dockPositionMargin.Height, 
					dockArea.Width, DockingManager.dockPositionMargin.Height);
				Rectangle fillArea = new Rectangle(dockArea.X + DockingManager.dockPositionMargin.Width, dockArea.Y + DockingManager.dockPositionMargin.Height, 
					dockArea.Width - 2 * DockingManager.dockPositionMargin.Width, dockArea.Height - 2 * DockingManager.dockPositionMargin.Height);

				Rectangle topleftArea = Rectangle.Intersect(leftArea, topArea);
				Rectangle toprightArea = Rectangle.Intersect(rightArea, topArea);
				Rectangle bottomleftArea = Rectangle.Intersect(leftArea, bottomArea);
				Rectangle bottomrightArea = Rectangle.Intersect(rightArea, bottomArea);

				// The ratio uses integer division, giving 0 whenever the area is wider than tall
				// (300x200 gives 0). Wide areas send the top and bottom corners to Left or Right.
				// Tall areas (200x400 gives 2) keep the whole top and bottom strips as Top and
				// Bottom. Width cannot be zero here, because the area is non-empty and contains
				// the mouse.
				int h2w = dockArea.Height / dockArea.Width;

				// Fill is tested first, then the top, bottom, left and right strips. Corners
				// therefore resolve through the top and bottom checks before the left and right
				// ones.
				if (fillArea.Contains(mousePosition))
				{
					return DockPosition.Fill;
				}
				else if (topArea.Contains(mousePosition))
				{
					if (h2w >= 1)
						return DockPosition.Top;
					else
					{
						if (topleftArea.Contains(mousePosition))
							return DockPosition.Left;
						else if (toprightArea.Contains(mousePosition))
							return DockPosition.Right;
						else
							return DockPosition.Top;
					}
				}
				else if (bottomArea.Contains(mousePosition))
				{
					if (h2w >= 1)
						return DockPosition.Bottom;
					else
					{
						if (bottomleftArea.Contains(mousePosition))
							return DockPosition.Left;
						else if (bottomrightArea.Contains(mousePosition))
							return DockPosition.Right;
						else
							return DockPosition.Bottom;
					}
				}
				else if (leftArea.Contains(mousePosition))
				{
					return DockPosition.Left;
				}
				else if (rightArea.Contains(mousePosition))
				{
					return DockPosition.Right;
				}
				// Reached when the mouse is inside the area but in no strip or fill region. This
				// can happen when one side is less than two margins, leaving the fill rectangle
				// empty.
				return DockPosition.Default;
			}
			else
				return DockPosition.Default;
		}

		/// <summary>
		/// Initializes the layout info.
		/// </summary>
		protected void Initialize()
		{
			// The manager's drag manager is expected to be a DragDockManager.
			dockTarget = (this.dockManager.DragManager as DragDockManager).GetDefaultDockTarget(this.mousePosition);
			dockTargetControl = dockTarget as Control;
			Telerik.WinControls.Docking.Assistance.DockingGuidesInfo guideInfo = null;
			if (dockTargetControl != null)
			{
				dockTargetScreenBounds = GetDockingTargetScreenBounds(dockTargetControl);
				// Without guides, the position comes from where the mouse sits within the target's
				// margins.
				sugestedDockPosition = GetDockingPosition(dockTargetScreenBounds, mousePosition);
				sugestedDockPositionScreenBounds = GetDockingScreenBounds(dockTargetControl, sugestedDockPosition);
			}

			// When guides are enabled and one is active, its target and position replace the
			// hit-test result.
			if (dockManager.EnableDockingGuides)
			{
				guideInfo = (this.dockManager.DragManager as DragDockManager).DockingGuidesManager.DockingGuidesInfo;

				if (guideInfo != null)
				{
					this.dockTarget = guideInfo.DockTarget;
					this.dockTargetControl = dockTarget as Control;

					if (dockTargetControl != null)
					{
						this.dockTargetScreenBounds = GetDockingTargetScreenBounds(dockTargetControl);
						this.sugestedDockPosition = guideInfo.DockPosition;
						this.sugestedDockPositionScreenBounds = GetDockingScreenBounds(dockTargetControl, this.sugestedDockPosition);
					}
					else
					{
						// If the guide's target is not a control, the bounds are taken from the
						// primary site instead.
						this.dockTargetScreenBounds = GetDockingTargetScreenBounds(this.dockManager.PrimarySite as Control);
						this.sugestedDockPosition = guideInfo.DockPosition;
						this.sugestedDockPositionScreenBounds = GetDockingScreenBounds(this.dockManager.PrimarySite as Control, this.sugestedDockPosition);
					}
				}
			}
		}

		/// <summary>
		/// Gets the DockTarget Control.
		/// </summary>
		public Control DockTargetControl
		{
			get
			{
				return this.dockTargetControl;
			}
		}

		/// <summary>
		/// Gets the DockTarget.
		/// </summary>
		public IDockTarget DockTarget
		{
			get
			{
				return this.dockTarget;
			}
		}
		
		/// <summary>
		/// Gets the DockTarget screen bounds.
		/// </summary>
		public Rectangle DockTargetScreenBounds
		{
			get
			{
				return this.dockTargetScreenBounds;
			}
		}

		/// <summary>
		/// Gets/Sets the suggested dock position.
		/// </summary>
		public DockPosition SugestedDockPosition
		{
			get
			{
				return this.sugestedDockPosition; 
			}
			set
			{
				this.sugestedDockPosition = value;
			}
		}
		
		/// <summary>
		/// Gets/Sets the suggested dock position screen bounds.
		/// </summary>
		public Rectangle SugestedDockPositionScreenBounds
		{
			get
			{
				return this.sugestedDockPositionScreenBounds; 
			}
			set
			{
				this.sugestedDockPositionScreenBounds = value;
			}
		}

		/// <summary>
		/// Gets information whether mouse is over ServiceArea.
		/// </summary>
		public bool IsOverServiceArea
		{
			get
			{
				return this.isOverServiceArea; 
			}
		}

		#region IDockTarget Members

		/// <summary>
		/// Get the dock target's dock manager.
		/// </summary>
		public virtual IDockManager DockManager
		{	
			get
			{
				if (this.dockTarget != null)
					return this.dockTarget.DockManager;
				return null;
			}
		}

		/// <summary>
		/// Get the dock target's dock position.
		/// </summary>
		public virtual DockPosition DockPosition
		{
			get
			{
				if (this.dockTarget != null)
					return this.dockTarget.DockPosition;
				return DockPosition.Default;
			}
		}
		
		/// <summary>
		/// Gets the suggested dock position based on the supplied dock position.
		/// </summary>
		/// <param name="dockPosition"></param>
		/// <returns></returns>
		public virtual DockPosition GetSuggestedDockPosition(DockPosition dockPosition)
		{
			if (this.dockTarget != null)
				return this.dockTarget.GetSuggestedDockPosition(this.SugestedDockPosition);
			return DockPosition.Default;
		}
		
		/// <summary>
		/// Gets the dock target's docking site.
		/// </summary>
		public IDockingSite DockingSite
		{
			get
			{
				return this.dockTarget.DockingSite; 
			}
		}

		#endregion

		#region IDropTarget Members

		/// <summary>
		/// Determines whether a draggable element is allowed to be droped on the dock target.
		/// </summary>
		/// <param name="draggedInstance">The dragged element.</param>
		/// <returns>True if the draggable element is allowed to be droped on the dock target.</returns>
		public virtual bool IsDropAllowed(object draggedInstance)
		{
			// A Default suggestion always means no drop.
			if (this.dockTarget != null && this.SugestedDockPosition != DockPosition.Default)
				return this.dockTarget.IsDropAllowed(draggedInstance); 
			return false;
		}

		/// <summary>
		/// Gets the dock target's frame.
		/// </summary>
		public Rectangle DropTargetFrame
		{
			get
			{
				if (this.dockTarget != null)
					return this.dockTarget.DropTargetFrame;
				return Rectangle.Empty;
			}
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Performs the comparison.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			// Returns 0 only for the same control and the same non-null target. Every other
			// instance compares as 1, so the result shows equality, not an order. Objects of other
			// types throw.
			if (obj is DockLayoutInfo)
			{
				DockLayoutInfo info = obj as DockLayoutInfo;
				if (this.DockTargetControl == info.DockTargetControl)
				{
					if (this.DockTarget != null && info.DockTarget != null && this.DockTarget == info.DockTarget)
					{
						return 0;
					}

					return 1;
				}
			}
			else if (obj == null)
			{
				return 1;
			}
			else
				throw new ArgumentException("object is not a DockLayoutInfo");

			return 1;
		}

		#endregion

		#region ILayoutPresenter Members

		/// <summary>
		/// Client bounds.
		/// </summary>
		public Rectangle PresenterClientBounds
		{
			get
			{
				// The presenter members exist for the interface and return only empty values.
				return Rectangle.Empty;
			}
		}
		
		/// <summary>
		/// Client rectangle.
		/// </summary>
		public Rectangle PresenterClientRectangle
		{
			get
			{
				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Gets the layout list.
		/// </summary>
		public LayoutList LayoutList
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the owner control.
		/// </summary>
		public Control Owner
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the site object.
		/// </summary>
		public object LayoutPresenterSite
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Initializes the layout presenter.
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		public bool Initialize(LayoutList list)
		{
			return false;
		}

		/// <summary>
		/// Clears the layout presenter.
		/// </summary>
		/// <returns></returns>
		public bool Clear()
		{
			return false;
		}

		/// <summary>
		/// Activates the layout presenter.
		/// </summary>
		public void Activate()
		{
		}

		/// <summary>
		/// Deactivates the layout presenter.
		/// </summary>
		public void Deactivate()
		{
		}

		/// <summary>
		/// Determines whether the layout presenter is active.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return false;
			}
		}

		#endregion

	}

	#region DockTargetComparer

	internal class DockTargetComparer : IComparer<KeyValuePair<int, Control>>
	{

		#region IComparer<KeyValuePair<int,Control>> Members

		public int Compare(KeyValuePair<int, Control> x, KeyValuePair<int, Control> y)
		{
			// Orders ascending by key.
			return x.Key - y.Key;
		}

		#endregion
	}

	#endregion
}
