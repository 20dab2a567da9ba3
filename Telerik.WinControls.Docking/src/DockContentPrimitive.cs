using System.Windows;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.Docking
{
	/// <summary>Represents a primitive that displays the content of a DockPresenterContent.</summary>
	public class DockContentPrimitive : RectanglePrimitive
	{
		#region [Constructors]

		/// <summary>Initializes the ability to fit the element primitive to the parent and to clip drawing.</summary>
		public DockContentPrimitive()
		{
			// Fits the primitive to its parent's bounds and clips drawing to them.
			this.FitToSizeMode = RadFitToSizeMode.FitToParentBounds;
			this.ClipDrawing = true;
		}

		#endregion
	}
}
