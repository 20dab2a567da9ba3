using System;
using Telerik.WinControls.Primitives;
using System.Drawing;
using Telerik.WinControls.Design;
using Telerik.WinControls.UI;
using System.Windows;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Telerik.WinControls.Docking
{
	/// <summary>Represents a button in the DockPresenterCaptionElement nonclient area.
	/// </summary>
	public class CaptionButton : RadButtonElement
	{
		/// <summary>Specifies the height of the DockPresenterCaptionElement element.</summary>
		internal const int CaptionHeght = 26;

		/// <summary>
		/// Fallback glyph used by SetIcon when the state-specific glyph is null. Only
		/// InitializeDefaultIcon assigns it; the constructor calls that with the button type, so an
		/// unthemed button shows the default image for its type.
		/// </summary>
		private Image glyphDefault = null;

		#region [Enums]

		/// <summary>Specifies the glyph displayed in the CaptionButton control as press button.</summary>
		public enum ButtonType
		{
			/// <summary>Display an x-shaped cross sign as a close glyph.</summary>
			Close,

			/// <summary>Display a pin sign as AutoHide glyph.</summary>
			AutoHide
		};

		#endregion

		#region [Properties]

		/// <summary>Gets the RadProperty representing the Glyph property for an inactive container.</summary>
		public static RadProperty GlyphInactiveNormalProperty;

		/// <summary>Gets the RadProperty representing the GlyphHover property for an inactive container.</summary>
		public static RadProperty GlyphInactiveHoverProperty;

		/// <summary>Gets the RadProperty representing the GlyphActive property for an active container.</summary>
		public static RadProperty GlyphActiveNormalProperty;

		/// <summary>Gets the RadProperty representing the GlyphHover property for an active container.</summary>
		public static RadProperty GlyphActiveHoverProperty;

		/// <summary>Gets the RadProperty representing the GlyphClicked property for an container.</summary>
		public static RadProperty GlyphClickedProperty;

		#endregion

		#region [Constructors]

		/// <summary>
		/// All five glyph properties default to null and affect display only, so a theme that sets
		/// none of them leaves SetIcon falling back to glyphDefault in every state.
		/// </summary>
		static CaptionButton()
		{
			GlyphInactiveNormalProperty = RadProperty.Register("GlyphInactiveNormal", typeof(Image), typeof(CaptionButton), new RadElementPropertyMetadata(null, ElementPropertyOptions.AffectsDisplay));
			GlyphInactiveHoverProperty = RadProperty.Register("GlyphInactiveHover", typeof(Image), typeof(CaptionButton), new RadElementPropertyMetadata(null, ElementPropertyOptions.AffectsDisplay));
			GlyphActiveNormalProperty = RadProperty.Register("GlyphActiveNormal", typeof(Image), typeof(CaptionButton), new RadElementPropertyMetadata(null, ElementPropertyOptions.AffectsDisplay));
			GlyphActiveHoverProperty = RadProperty.Register("GlyphActiveHover", typeof(Image), typeof(CaptionButton), new RadElementPropertyMetadata(null, ElementPropertyOptions.AffectsDisplay));
			GlyphClickedProperty = RadProperty.Register("GlyphClicked", typeof(Image), typeof(CaptionButton), new RadElementPropertyMetadata(null, ElementPropertyOptions.AffectsDisplay));
		}

		/// <summary>Initializes a new instance of the CaptionButton class.</summary>
		/// <param name="type">The glyph displayed in the CaptionButton control as a press button.</param>
		public CaptionButton(ButtonType type)
		{
			// The button shows only its image; glyph changes go through this.Image, which is why
			// SetIcon is the single place the visible icon is chosen.
			this.DisplayStyle = DisplayStyle.Image;
			this.ImageAlignment = ContentAlignment.MiddleCenter;
			this.InitializeDefaultIcon(type);
			this.ResetIcon();
		}

		#endregion

		#region [Methods]

		/// <summary>Loads the next glyph displayed in the CaptionButton depending on the current state.</summary>
		public void ResetIcon()
		{	
			// Rebuilds the icon from the current state: pressed first, then activated plus hover.
			// The Activated value is read from this element, where the caption element pushes it.
			SetIcon(this.IsMouseDown, (bool)this.GetValue(DockPresenterCaptionElement.ActivatedProperty),
				this.IsMouseOver);
		}
		
		/// <summary>Creates the child elements of this element.</summary>
		protected override void CreateChildElements()
		{
			base.CreateChildElements();
		}


		/// <summary>Overrides the OnPropertyChanged method of the RadElement class and updates glyphs displayed in the CaptionButton control.</summary>
		/// <param name="e">Identifies the property changed along with its old and its new value.</param>
		protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			// The three state properties come first because a new mouse or activation state must
			// pick a glyph. In each branch the changed value comes from e.NewValue, and the other
			// two are read from the element.
			if ( e.Property == IsMouseOverProperty )
			{
				// load new icon
				this.SetIcon(this.IsMouseDown,
					(bool)this.GetValue(DockPresenterCaptionElement.ActivatedProperty),
					(bool)e.NewValue);
			}
			else if ( e.Property == IsMouseDownProperty )
			{
				// load new icon
				this.SetIcon((bool)e.NewValue, 
						(bool)this.GetValue(DockPresenterCaptionElement.ActivatedProperty),
						this.IsMouseOver);
			}
			else if ( e.Property == DockPresenterCaptionElement.ActivatedProperty )
			{
				// load new icon
				this.SetIcon(this.IsMouseDown,
					(bool)e.NewValue, this.IsMouseOver);
			}
			else if (this.Image == glyphDefault && GlyphActiveNormal != null)
			{
				// Any other property change, such as a theme assigning GlyphActiveNormal, swaps
				// out the default glyph once a themed one exists. If both are null the test still
				// holds, but the branch is skipped.
				this.Image = GlyphActiveNormal;
			}

		}

		/// <summary>Overrides the OnBubbleEvent method and forwards the event to the base implementation.</summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public override void OnBubbleEvent(RadElement sender, RoutedEventArgs args)
		{
			base.OnBubbleEvent(sender, args);
		}

		/// <summary>Overrides the default implementation of the RadElement method and Loads the next glyph displayed in the CaptionButton.</summary>
		protected override void ApplyTheme()
		{
			base.ApplyTheme ();
			// Theme application can set the glyph properties, so the icon is recomputed after the
			// base call; done before it, the icon would use stale glyphs.
			this.ResetIcon();
		}

		/// <summary>Returns an Image object representing the glyph displayed in the CaptionButton.</summary>
		/// <param name="imageUri">The source of the glyph.</param>
		protected virtual Image InitializeIconFromFile(string imageUri)
		{
			if ( File.Exists(imageUri) )
			{
				// Image.FromFile keeps the file locked for the lifetime of the returned image. A
				// missing path returns null instead of throwing.
				return Image.FromFile(imageUri);
			}
			return null;
		}

		/// <summary>Returns an Image object representing the CaptionButton glyph based on the specified button type.</summary>
		/// <param name="type">The glyph displayed in the CaptionButton control as a press button.</param>
		protected virtual void InitializeDefaultIcon(ButtonType type)
		{
			// Manifest resource names are namespace-qualified, so the prefix must match the
			// assembly's default namespace plus the folder for the lookup to succeed.
			String prefix = "Telerik.WinControls.Docking.Resources.";
		    switch (type)
		    {
		        case ButtonType.Close:
		            this.glyphDefault = InitializeIconFromResource(prefix + "CloseButton.ico");
		            break;
		        case ButtonType.AutoHide:
		            this.glyphDefault = InitializeIconFromResource(prefix + "PinButton.ico");
		            break;
		    }
		}

		/// <summary>Returns an Image object representing the glyph displayed in the CaptionButton.</summary>
		/// <param name="resourceUri">The glyph displayed in the CaptionButton control as a press button.</param>
		protected virtual Image InitializeIconFromResource(string resourceUri)
		{
			return this.InitializeIconFromResource(Assembly.GetExecutingAssembly(), resourceUri);
		}

		/// <summary>Returns an Image object representing the CaptionButton glyph from the executing assembly resources.</summary>
		/// <param name="assembly">The assembly that contains the icon file.</param>
		/// <param name="resourceUri">The string that identifies the file.</param>
		protected virtual Image InitializeIconFromResource(Assembly assembly, string resourceUri)
		{
			Image result = null;
			// A missing resource returns null from this helper path, and the method then returns
			// null as well.
			Stream stream = TelerikHelper.GetStreamFromResource(assembly, resourceUri);
			if ( stream != null )
			{
				using (stream)
				{
					// Image.FromStream needs its stream open for the image's whole life, so the
					// bitmap or metafile is copied before the using block disposes the stream. Any
					// other image type yields null.
					using (Image image = Image.FromStream(stream))
					{
						if ( image is Bitmap )
						{
							result = new Bitmap(image);
						}
						else if ( image is System.Drawing.Imaging.Metafile )
						{
							result = (Image)((System.Drawing.Imaging.Metafile)image).Clone();
						}
					}
				}
			}
			return result;
		}

		/// <summary>Loads the next glyph displayed in the CaptionButton.</summary>
		/// <param name="clicked">True when the user clicks the CaptionButton control otherwise, false.</param>
		/// <param name="active">True when the CaptionButton control is active otherwise, false.</param>
		/// <param name="hover">True when the mouse is over the CaptionButton control otherwise, false.</param>
		internal void SetIcon(bool clicked, bool active, bool hover)
		{
			Image image = null ;
			// Priority is pressed, then activated, then hover. For example, pressed and hovered on
			// an active caption gives GlyphClicked, not GlyphActiveHover.
			if (clicked)
			{
				image = GlyphClicked;
			}
			else
			{
				if (active)
				{
					image = hover ? GlyphActiveHover : GlyphActiveNormal;
				}
				else
				{
					image = hover ? GlyphInactiveHover : GlyphInactiveNormal;
				}
			}

			// When the state glyph is unset, the type default is used, and that may itself be
			// null.
			if ( image == null )
			{
				// set defaults
				image = this.glyphDefault;
			}

			this.Image = image;
		}

		#endregion

		#region [Properties]

		/// <summary>Gets or sets a value indicating whether the DockPresenterCaptionElement is pinned.</summary>
		public bool IsPinned
		{
			get
			{
				return (bool)this.GetValue(DockPresenterCaptionElement.PinnedProperty);
			}
			set
			{
				// Stores the pin state on this button and refreshes the glyph. The pin state is
				// not one of the inputs SetIcon selects on.
				this.SetValue(DockPresenterCaptionElement.PinnedProperty, value);
				this.ResetIcon();
			}
		}

		/// <summary>Gets or sets the glyph displayed in the CaptionButton control in the DockPresenterCaptionElement that is inactive and when the mouse is not over the CaptionButton control.</summary>
		[TypeConverter(typeof(ImageTypeConverter)),
		Editor(typeof(RadImageTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Image GlyphInactiveNormal
		{
			get
			{
				return (Image)this.GetValue(CaptionButton.GlyphInactiveNormalProperty);
			}
			set
			{
				this.SetValue(CaptionButton.GlyphInactiveNormalProperty, value);
			}
		}

		/// <summary>Gets or sets the glyph displayed in the CaptionButton control in the DockPresenterCaptionElement that is inactive and when the mouse is over the CaptionButton control.</summary>
		[TypeConverter(typeof(ImageTypeConverter)),
		Editor(typeof(RadImageTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Image GlyphInactiveHover
		{
			get
			{
				return (Image)this.GetValue(CaptionButton.GlyphInactiveHoverProperty);
			}
			set
			{
				this.SetValue(CaptionButton.GlyphInactiveHoverProperty, value);
			}
		}

		/// <summary>Gets or sets the glyph displayed in the CaptionButton control in DockPresenterCaptionElement that is active and when the mouse is not over the CaptionButton control.</summary>
		[TypeConverter(typeof(ImageTypeConverter)),
		Editor(typeof(RadImageTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Image GlyphActiveNormal
		{
			get
			{
				return (Image)this.GetValue(CaptionButton.GlyphActiveNormalProperty);
			}
			set
			{
				this.SetValue(CaptionButton.GlyphActiveNormalProperty, value);
			}
		}


		/// <summary>Gets or sets the glyph displayed in the CaptionButton control in the DockPresenterCaptionElement that is active and when the mouse is over the CaptionButton control.</summary>
		[TypeConverter(typeof(ImageTypeConverter)),
		Editor(typeof(RadImageTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Image GlyphActiveHover
		{
			get
			{
				return (Image)this.GetValue(CaptionButton.GlyphActiveHoverProperty);
			}
			set
			{
				this.SetValue(CaptionButton.GlyphActiveHoverProperty, value);
			}
		}

		/// <summary>Gets or sets the glyph displayed in the CaptionButton control in the DockPresenterCaptionElement on mouse click.</summary>
		[TypeConverter(typeof(ImageTypeConverter)),
		Editor(typeof(RadImageTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Image GlyphClicked
		{
			get
			{
				return (Image)this.GetValue(CaptionButton.GlyphClickedProperty);
			}
			set
			{
				this.SetValue(CaptionButton.GlyphClickedProperty, value);
			}
		}
        #endregion
    }
}
