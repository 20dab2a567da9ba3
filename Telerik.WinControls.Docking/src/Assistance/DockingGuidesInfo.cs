/*
 * Holds a dock position together with the dock target it applies to; both are set once in the
 * constructor and only read afterwards.
 */
namespace Telerik.WinControls.Docking.Assistance
{
	/// <summary>
	/// Summary description for DockingGuidesInfo.
	/// </summary>
	internal class DockingGuidesInfo
	{
		DockPosition dockPosition;
		IDockTarget dockTarget;

		public DockingGuidesInfo( DockPosition dockPosition, IDockTarget dockTarget )
		{
			this.dockPosition = dockPosition;
			this.dockTarget = dockTarget;
		}

		#region Properties

		internal DockPosition DockPosition
		{
			get { return dockPosition; }
		}

		internal IDockTarget DockTarget
		{
			get { return dockTarget; }
		}

		#endregion
	}
}
