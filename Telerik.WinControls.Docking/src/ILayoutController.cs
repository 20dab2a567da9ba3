/*
 * Contract that exposes a default layout presenter.
 */
using Telerik.WinControls.Docking;

namespace Telerik.WinControls.Docking
{
	public interface ILayoutController
	{
		ILayoutPresenter DefaultPresenter { get; }
	}
}
