using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;

namespace Telerik.WinControls.Docking.Assistance
{
	/// <summary>
	/// Represent a form that contains some UI for selecting among dockwindows in the application 
	/// opened at a given moment.
	/// </summary>
	public class DockableSelectorBase : Form, IDockableSelector
	{
		#region Fields
		
		protected DockingManager dockingManager;
        
		private WindowsHook hookMouse;

        private const int CS_DROPSHADOW = 0x20000;

        #endregion
        #region Constructors

        public DockableSelectorBase()
		{
			InitializeComponent();
			hookMouse = new WindowsHook( WindowsHook.HookType.WH_MOUSE_LL );
			hookMouse.HookInvoked += new WindowsHook.HookEventHandler( hookMouse_HookInvoked );
		}

		#endregion

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if ( !DesignMode )
			{
				if ( Visible )
				{
					hookMouse.Install();
				}
				else
				{
					hookMouse.Uninstall();
				}
			}
		}

		private bool hookMouse_HookInvoked( object sender, HookEventArgs e )
		{
				if ( (int)e.wParam == 0x0201 ) // left mouse button down
				{
					WindowsHook.MSLLHOOKSTRUCT mouseInfo = (WindowsHook.MSLLHOOKSTRUCT)Marshal.PtrToStructure( e.lParam, typeof( WindowsHook.MSLLHOOKSTRUCT ) );
					// if the mouse is outside the ide window when it makes the click then we close the ide window. (just like Visual Studio)
					Point pt = new Point( mouseInfo.pt.x, mouseInfo.pt.y );

					if ( !Bounds.Contains( pt ) )
					{
						HideSelector( false );							
					} 

				}
			return true;
		}

		protected override CreateParams CreateParams 
		{
			[SecurityPermission( SecurityAction.LinkDemand, UnmanagedCode = true )]
			get 
			{
				CreateParams cp = base.CreateParams;

				if (DropShadowSupported) 
				{
					cp.ClassStyle |= CS_DROPSHADOW;
				}
			
				return cp;
			}
		}

		public static bool DropShadowSupported
		{
			get 
			{
		
				return IsWindowsXPOrAbove;
			}
		} 

		public static bool IsWindowsXPOrAbove 
			{
			get 
			{
				OperatingSystem os = Environment.OSVersion;
				return (os.Platform == PlatformID.Win32NT && 
					(os.Version.CompareTo(new Version(5,1,0,0)) >= 0));
			}
		}

		#region IDockableSelector Members

		public virtual void SetDockingManager(IDockManager manager)
		{
			dockingManager = (DockingManager)manager;
		}

		public virtual void ShowSelector( Form owner )
		{
			if ( !Visible )
			{
				Visible = true;
			}
		}

		public virtual void HideSelector( bool selectWindow )
		{
			if ( Visible )
			{
				Visible = false;

				if ( selectWindow )
				{
					OnSelectWindow();
				}
			}
		}

		public virtual void OnSelectWindow()
		{
		}

		public virtual void OnSelectNextWindow()
		{
		}

		public bool IsVisible
		{
			get { return Visible; }
		}

		public Rectangle FormBounds
		{
			get { return Bounds; }
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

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
			// IDockableSelectorBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 332, 274 );
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IDockableSelectorBase";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DockingNavigationForm";
			this.TopMost = true;
			this.ResumeLayout( false );

		}
		#endregion
	}
}
