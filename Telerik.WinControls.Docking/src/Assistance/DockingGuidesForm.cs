/*
 * Shows one docking guide as a topmost, bitmap-shaped form and reports which dock position the
 * mouse is over. The constructor loads the guide image, preferring the image supplied by the
 * guides element's theme for that position and falling back to an embedded resource bitmap, then
 * builds a region from the image's non-background pixels and gives it to the form, so only the
 * drawn guide is visible and hit-tested. When the theme changes, the image and region are rebuilt
 * the same way. DockPosition combines the mouse-over test with the centre guide's sub-rectangles
 * to pick Top, Bottom, Left, Right or Fill.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Helpers;
using Telerik.WinControls.UI;

namespace Telerik.WinControls.Docking.Assistance
{
	/// <summary>
	/// This is a transparent form that is used to show the docking guides.
	/// </summary>
	internal class DockingGuidesForm : Form
	{
		#region Guides Image

		/// <summary>
		/// Resource file names appended to the assembly's resource prefix when the theme provides
		/// no image for a guide.
		/// </summary>
		internal static string topImageDefault = @"DockingGuidesTop.bmp";
		internal static string bottomImageDefault = @"DockingGuidesBottom.bmp";
		internal static string leftImageDefault = @"DockingGuidesLeft.bmp";
		internal static string rightImageDefault = @"DockingGuidesRight.bmp";
		internal static string centerImageDefault = @"DockingGuidesCenter.bmp";
		#endregion

		#region Static Fields
		
		protected Graphics graphics = null;
		internal RadDockingGuides radDockingGuidesControl1;
		/// <summary>
		/// The guide this form shows; Fill marks the centre guide, which holds the four side arrows
		/// plus the tab target.
		/// </summary>
		private DockPosition dockingGuidesPosition = DockPosition.Default;
		protected Bitmap image = null;
		protected Region bitmapRegion = null;
		/// <summary>
		/// Sub-areas of the centre guide image in its own coordinates, tested in order by
		/// DockPosition to find which arrow the mouse is on.
		/// </summary>
		private readonly Rectangle RECT_LEFT_CENTER_GUIDE = new Rectangle( 0, 29, 28, 29 );
		private readonly Rectangle RECT_RIGHT_CENTER_GUIDE = new Rectangle( 60, 29, 30, 29);
		private readonly Rectangle RECT_TOP_CENTER_GUIDE = new Rectangle( 29, 0, 29, 28 );
		private readonly Rectangle RECT_BOTTOM_CENTER_GUIDE = new Rectangle( 29, 60, 29, 30 );
		private readonly Rectangle RECT_TABBED_CENTER_GUIDE = new Rectangle( 23, 23, 41, 42 );
		protected bool hottrackingShowed = false;

		#endregion

		#region Constructors

		public DockingGuidesForm( DockPosition dockingGuidesPosition )
		{
			InitializeComponent();
			this.radDockingGuidesControl1 = new RadDockingGuides();
			// The active guide must be set before any image is requested, because GetGuideImage
			// reads the guide images from this element.
			this.radDockingGuidesControl1.GuidesElement.SetActiveGuide(dockingGuidesPosition);
			this.radDockingGuidesControl1.GuidesElement.ThemeChanged += new EventHandler(radDockingGuidesControl1_ThemeChanged);
			this.radDockingGuidesControl1.BeginInit();
			this.radDockingGuidesControl1.EndInit();
			StartPosition = FormStartPosition.Manual;

			// On older systems the form keeps its frame and caption; the hit-test and paint code
			// offsets for that frame.
			if (!OSCorrection)
			{
				FormBorderStyle = FormBorderStyle.None;
				MinimizeBox = false;
				MaximizeBox = false;
				ControlBox = false;
				ShowInTaskbar = false;
			}			

			//Naughty Form properties ;)
			TopLevel = true;

			this.dockingGuidesPosition = dockingGuidesPosition;
			// The image must be loaded before CreateRegion, which reads its pixels, and the region
			// must exist before SetRegion applies it.
			this.image = this.GetGuideImage( dockingGuidesPosition );
			CreateRegion();
			SetRegion();
		}

		#endregion

		#region Properties
        
		internal bool IsGuideCenter
		{
			get
			{
				return ( dockingGuidesPosition == DockPosition.Fill );
			}
		}

		internal DockPosition DockPosition
		{
			get
			{
				// Outside the visible guide shape the result is Default, meaning no docking
				// target.
				if ( !IsMouseOver )
				{
					return DockPosition.Default;
				}

			
				// For the centre guide the arrow under the mouse decides: a client point of (10,
				// 40) falls in the left rectangle and gives Left, while (40, 40) lies in none of
				// the four and gives Fill.
				if ( IsGuideCenter )
				{
					Point pt = PointToClient( Control.MousePosition );

					if( OSCorrection )
					{
						// Shifts the client point by the frame and caption size so it lines up
						// with the window-relative region and the image rectangles.
						pt.X = pt.X + SystemInformation.FrameBorderSize.Width;
						pt.Y = pt.Y + SystemInformation.FrameBorderSize.Height + SystemInformation.CaptionHeight;
					}

					if ( this.RECT_BOTTOM_CENTER_GUIDE.Contains( pt ) )
						return DockPosition.Bottom;
					else if ( this.RECT_LEFT_CENTER_GUIDE.Contains( pt ) )
						return DockPosition.Left;
					else if ( this.RECT_RIGHT_CENTER_GUIDE.Contains( pt ) )
						return DockPosition.Right;
					else if ( this.RECT_TOP_CENTER_GUIDE.Contains( pt ) )
						return DockPosition.Top;
					else
						return DockPosition.Fill;
				}


				// A side guide has a single target, so its own position is returned.
				return dockingGuidesPosition;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the mouse cursor is on the form
		/// </summary>
		internal bool IsMouseOver
		{
			get
			{
				Point pt;

				lock ( this )
				{
					// A disposed or disposing form has no usable handle or region, so it reports
					// false instead of querying them.
					if ( !IsValid )
					{
						return false;
					}

					pt = PointToClient(System.Windows.Forms.Control.MousePosition);
					if( OSCorrection )
					{
						pt.X = pt.X + SystemInformation.FrameBorderSize.Width;
						pt.Y = pt.Y + SystemInformation.FrameBorderSize.Height + SystemInformation.CaptionHeight;
					}
					// Tests against the region built from the bitmap, so mouse positions over
					// transparent background pixels do not count.
					return Region.IsVisible( pt );

				} // lock
			}
		}

		/// <summary>
		/// Returns false if form is disposing.
		/// </summary>
		internal bool IsValid
		{
			get
			{
                if (IsDisposed || Disposing)
				{
					return false;
				}
				else
					return true;
			}
		}

		internal bool OSCorrection
		{
			get
			{
				// True for OS versions below 5.1; the same test drives the frame offsets and the
				// custom background painting.
				return ( Environment.OSVersion.Version.Major < 5 || 
					( Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor < 1 ) );
			}
		}

		/// <summary>
		/// Gets/sets the form image
		/// </summary>
		public Bitmap Image
		{
			get
			{
				return image;
			}
			set
			{
				// Null values and the current image are ignored; the region and background are not
				// rebuilt here.
				if ( value != null && value != image )
				{
					image = value;
				}
			}
		}

		private Graphics Graphics
		{
			get
			{
				// Created once on first use and cached until Dispose releases it.
				if ( graphics == null )
				{
					graphics = CreateGraphics();
				}

				return graphics;
			}
		}

		#endregion

		private void radDockingGuidesControl1_ThemeChanged(object sender, EventArgs e)
		{
			// Reloads the guide image for the new theme; if none can be obtained the current image
			// and region stay in place.
			Bitmap gotBitmap = GetGuideImage( dockingGuidesPosition );
			if ( gotBitmap != null )
			{
				Bitmap oldImage = image;
				image = gotBitmap;
				CreateRegion();
				SetRegion();
				// The previous bitmap is released only after the new image and region are in
				// place.
				if ( oldImage != null && oldImage != image )
				{
					oldImage.Dispose();
				}
			}
		}

		internal static Bitmap GetGuideImage( string resourceUri )
		{
			string resourcePath = "Telerik.WinControls.Docking.Resources." + resourceUri;

			Bitmap bitmap = null;
			System.IO.Stream stream = null;
			try 
			{
				// Reads the resource by full name from the assembly that defines this form.
				stream = TelerikHelper.GetStreamFromResource(typeof(DockingGuidesForm).Module.Assembly, resourcePath);

				if ( stream == null )
				{
				}

				else
				{
					bitmap = System.Drawing.Image.FromStream( stream ) as Bitmap;
				}

				// Copies the decoded bitmap and disposes the original, so the returned bitmap no
				// longer depends on the stream closed in finally; any failure on the way,
				// including a missing resource, ends with null being returned.
				using ( Bitmap original = bitmap )
				{
					return new Bitmap( original );
				}
			}
			catch ( Exception ) 
			{
				bitmap = null;
			}
			finally
			{
				if ( stream != null )
				{
	                stream.Dispose();
				}
			}

			return bitmap;
	
		}

		protected Bitmap GetGuideImage( DockPosition dockingGuidesPosition )
		{
			string defaultImage = null;

			// Each side returns a copy of the theme image when one is set, otherwise the default
			// resource name is loaded; positions without a case return null.
			switch ( dockingGuidesPosition )
			{
				case DockPosition.Bottom:
					if (radDockingGuidesControl1.GuidesElement.BottomGuide.Image != null) return new Bitmap(radDockingGuidesControl1.GuidesElement.BottomGuide.Image);
					defaultImage = bottomImageDefault;
					break;

				case DockPosition.Fill:
					if (radDockingGuidesControl1.GuidesElement.CenterGuide.Image != null) return new Bitmap(radDockingGuidesControl1.GuidesElement.CenterGuide.Image);
					defaultImage = centerImageDefault;
					break;

				case DockPosition.Left:
					if (radDockingGuidesControl1.GuidesElement.LeftGuide.Image != null) return new Bitmap(radDockingGuidesControl1.GuidesElement.LeftGuide.Image);
					defaultImage = leftImageDefault;
					break;

				case DockPosition.Right:
					if (radDockingGuidesControl1.GuidesElement.RightGuide.Image != null) return new Bitmap(radDockingGuidesControl1.GuidesElement.RightGuide.Image);
					defaultImage = rightImageDefault;
					break;
					
				case DockPosition.Top:
					if (radDockingGuidesControl1.GuidesElement.TopGuide.Image != null) return new Bitmap(radDockingGuidesControl1.GuidesElement.TopGuide.Image);
					defaultImage = topImageDefault;
					break;

				case DockPosition.Left | DockPosition.Top:
					break;
			}

			if ( defaultImage == null )
			{
				return null;

			}
			else
				return GetGuideImage( defaultImage );
		}

		/// <summary>
		/// Sets the BackgroundImage and Region props.
		/// </summary>
		protected virtual void SetRegion()
		{
			if ( bitmapRegion != null )
			{
                BackgroundImage = image;

				Size = new Size( image.Width, image.Height );
				// The form gets a clone, so bitmapRegion stays owned by this class and can be
				// disposed and rebuilt on theme change.
				Region = this.bitmapRegion.Clone() as Region;
			}
		}

		/// <summary>
		/// Trys to create a Region from the hosting image.
		/// </summary>
		protected virtual void CreateRegion()
		{
			if ( bitmapRegion != null )
			{
				bitmapRegion.Dispose();
			}

			//Assume the 0,0 pixel is the background color.
			bitmapRegion = TelerikPaintHelper.GetRegionFromBmp( image, image.GetPixel( 0, 0 ), Helpers.TransparencyMode.Transparency );
		}

		#region Over-rides

		protected override void WndProc( ref Message message )
		{
			switch ( message.Msg )
			{
				// Returning -1 (HTTRANSPARENT) lets mouse input pass to windows beneath the guide.
				case 0x0084: //WM_NCHITTEST:
					message.Result = new IntPtr( -1 );
					break;

				case 0x0085: //WM_NCPAINT
					// Returning 0 skips non-client painting, so no frame is drawn around the
					// shaped form.
					message.Result = new IntPtr( 0 );
					break;
				
				default:
					base.WndProc( ref message );				    	
					break;
			}
		}

		[DllImport( "user32.dll" )]
		private static extern int ReleaseDC( HandleRef hWnd, IntPtr hDC );

		/// <summary>
		/// Heloful in remote sessionsto avoid white framed form.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if( OSCorrection )
			{
				// On older systems the whole window DC is used so the image covers the frame area
				// too; the DC is always released in finally.
				IntPtr hdc = UnsafeNativeMethods.GetWindowDC( new HandleRef( this, this.Handle ) );

				try
				{
					using ( Graphics g = Graphics.FromHdc( hdc ) )
					{
						if ( image != null )
							g.DrawImage( image, new Rectangle( Point.Empty, BackgroundImage.Size ) );
					}
				}
				finally
				{
					if ( hdc != IntPtr.Zero )
						ReleaseDC( new HandleRef( this, this.Handle ), hdc );
				}
			}
			else
				base.OnPaintBackground( e );
		}

		#endregion

		 
		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
				if( BackgroundImage != null )
				{
					// Releases the cached graphics, the region, the guide image and the guides
					// control created in the constructor.
					BackgroundImage.Dispose();
					BackgroundImage = null;
				}

				if ( graphics != null )
				{
					graphics.Dispose();
					graphics = null;
				}
				
				if ( bitmapRegion != null )
				{
					bitmapRegion.Dispose();
				}
				
				if ( image != null )
				{
					image.Dispose();
				}
				if ( radDockingGuidesControl1 != null )
				{
					this.radDockingGuidesControl1.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DockingGuidesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "DockingGuidesForm";
			this.Text = "DockingGuidesTest";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
