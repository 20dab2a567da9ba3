namespace Telerik.WinControls.Docking
{
	/// <summary>
	/// Chooses how the context menu finds the tabbed document pages it acts on.
	/// </summary>
	public enum TdiContextMenuMode
	{
		//Use the segment under coursor to determine the tabbed document pages
		TabContext = 0,
		//Use the nearest segment to the nearest tabbed document pages
		DropContext = 1,
	}
}
