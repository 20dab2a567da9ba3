namespace Telerik.WinControls.Docking.TabbedDocuments
{
	/// <summary>
	/// Internal counterpart of TdiContextMenuMode with the same members in the same order.
	/// </summary>
	enum TabbedDocumentContextMenuMode
	{
		TabContext, //Use the segment under coursor to determine the tabbed document pages
		DropContext, //Use the nearest segment to the nearest tabbed document pages
	}
}
