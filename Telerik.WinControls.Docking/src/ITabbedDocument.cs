/*
 * Internal contract for tabbed documents: the active document and the collection, closing one
 * document, all of them or all but one, setting or removing a document, and moving a window to the
 * next or previous tab group or into a new one.
 */
namespace Telerik.WinControls.Docking
{
	interface ITabbedDocument
	{
		IDockable ActiveDocument { get; set; }
		void CloseAllDocuments();
		void CloseAllDocuments(IDockable excludeWindow);
		void CloseDocument(IDockable window);
		DockableWindowCollection Documents { get; }
		void MoveToNextTabGroup(IDockable window);
		void MoveToPreviousTabGroup(IDockable window);
		bool NewHorizontalTabGroup(IDockable window);
		bool NewVerticalTabGroup(IDockable window);

		void SetDocument(IDockable window);
		void RemoveDocument(IDockable window);
	}
}
