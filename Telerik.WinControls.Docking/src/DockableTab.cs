using System;
using System.Drawing;
using Telerik.WinControls.UI;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Design;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.Docking
{
	/// <summary>Represents a tab item for an IDockable element.</summary>
	[RadToolboxItem(false)]
	[System.ComponentModel.ToolboxItem(false)]
	public class DockableTab : TabItem
	{
		private IDockable element;
		private string text;
		private bool normal;

		#region [Constructors]

		/// <summary>Initializes a new instance of the DockableTab class.</summary>
		/// <param name="element">The IDockable element that will be represented by the dockable tab.</param>
		public DockableTab(IDockable element)
			: this(element, string.Empty, false)
		{
		}


		/// <summary>Initializes a new instance of the DockableTab class.</summary>
		/// <param name="element">The IDockable element that will be represented by the dockable tab.</param>
		/// <param name="text">The text that will be displayed.</param>
		/// <param name="normal">True if the text is displayed horizontal otherwise, vertically.</param>
		public DockableTab(IDockable element, string text, bool normal)
		{
			this.element = element;
			this.text = text;
			// Only the empty string selects element.Text. A null text takes this branch instead
			// and assigns null.
			if (text != string.Empty)
			{
				this.Text = text;
			}
			else
			{
				// When no text is given, element must not be null here, even though the image
				// assignment below tests for null.
				this.Text = element.Text;
			}
			this.normal = normal;
			if (normal)
			{
				this.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			}
			else
			{
				this.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			}
			if (element != null)
			{
				// The image is copied once; a later Element change updates Text but not Image.
				this.Image = element.Image;
			}
		}

		#endregion

		/// <summary>Sets the image of the title and the angle of the text. </summary>
		protected override void CreateChildElements()
		{
			base.CreateChildElements();
			if (this.ImagePrimitive != null)
			{
				if (normal == false)
				{
					// Vertical tabs rotate the image 180 degrees. This relies on normal already
					// being set, which holds because the constructor assigns it before child
					// elements are created.
					this.ImagePrimitive.AngleTransform = 180.0F;
				}
				this.ImagePrimitive.ImageScaling = ImageScaling.None;
			}
		}

		#region [Properties]

		/// <summary>Gets or sets the IDockable element represented by this dockable tab.</summary>
		public IDockable Element
		{
			get
			{
				return element;
			}
			set
			{
				element = value;
				// Throws when value is null.
				this.Text = element.Text;
			}
		}

		/// <summary>Gets the theme effective type of the DockableTab set to TabItem class.</summary>
		protected override Type ThemeEffectiveType
		{
			get
			{
				// Themes are looked up as for TabItem, so DockableTab shares TabItem styling.
				return typeof(TabItem);
			}
		}

		#endregion

	}
}
