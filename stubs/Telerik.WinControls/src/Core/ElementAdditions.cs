// Stand-in for the Telerik WinControls core, written from the call sites in this repository only.
// Members of the element classes that the UI folders (021, 022, 023) set or read beyond what the
// docking library needs: mostly designer-written values that are stored only.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	/// <summary>Holds the key of the back color property of the visual elements.</summary>
	public static class VisualElement
	{
		public static RadProperty BackColorProperty = RadProperty.Register("BackColor", typeof(Color), typeof(VisualElement),
			new RadElementPropertyMetadata(Color.Empty, ElementPropertyOptions.AffectsDisplay));
	}

	/// <summary>The gradient of a fill; the stand-in paints every fill solid.</summary>
	public enum GradientStyles
	{
		Solid,
	}

	public partial class RadElement
	{
		/// <summary>Stored only: children paint in the order of the Children collection.</summary>
		public int ZIndex { get; set; }
	}

	public partial class RadItem
	{
		/// <summary>Stored only: elements take no keyboard focus in the stand-in.</summary>
		public bool CanFocus { get; set; }
	}

	/// <summary>The values below are written by the designers; they are stored only.</summary>
	public partial class RootRadElement
	{
		public SmoothingMode SmoothingMode { get; set; }

		public bool StretchHorizontally { get; set; }

		public bool StretchVertically { get; set; }

		public string KeyTip { get; set; }

		public float AngleTransform { get; set; }

		public bool FlipText { get; set; }

		public bool RightToLeft { get; set; }

		public StringAlignment StringAlignment { get; set; }

		public Orientation TextOrientation { get; set; }
	}
}

namespace Telerik.WinControls.Primitives
{
	/// <summary>BackColor2 to BackColor4, NumberOfColors and GradientStyle are stored only: the fill is painted in BackColor.</summary>
	public partial class FillPrimitive
	{
		public Color BackColor2 { get; set; }

		public Color BackColor3 { get; set; }

		public Color BackColor4 { get; set; }

		public int NumberOfColors { get; set; }

		public GradientStyles GradientStyle { get; set; }

		/// <summary>Resetting VisualElement.BackColorProperty clears the fill's back color, so the fill paints nothing.</summary>
		public new void ResetValue(RadProperty property)
		{
			if (property == VisualElement.BackColorProperty)
			{
				this.BackColor = Color.Empty;
			}
			base.ResetValue(property);
		}
	}
}
