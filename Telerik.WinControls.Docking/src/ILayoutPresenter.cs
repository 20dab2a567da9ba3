/*
 * Layout presenter bound to a LayoutList through Initialize and Clear, which both return bool,
 * with client bounds, a site object and activation state.
 */
using System.Drawing;

namespace Telerik.WinControls.Docking
{
	public interface ILayoutPresenter
	{
		Rectangle PresenterClientBounds { get; }
		Rectangle PresenterClientRectangle { get; }
		LayoutList LayoutList { get; }
		object LayoutPresenterSite { get; }
		bool Initialize(LayoutList list);
		bool Clear();
		void Activate();
		void Deactivate();
		bool IsActive { get; }
	}
}
