/*
 * Shows a borderless popup listing the open dockable windows so the user can switch between them.
 * Each time the form becomes visible it asks the docking manager for the windows that are
 * floating, docked, tabbed as documents or auto-hidden, adds one list item per window with the
 * window stored as the item's tag, and preselects the active one. OnSelectNextWindow steps the
 * selection, wrapping to the top. Clicking an item hides the form through HideSelector(true),
 * whose base activates the selected window via OnSelectWindow and then clears the list.
 */
using System;
using Telerik.WinControls.UI;
using Telerik.WinControls.Themes.Design;
using System.ComponentModel;
using Telerik.WinControls.Design;

namespace Telerik.WinControls.Docking.Assistance
{
	/// <summary>
	/// Summary description for DefaultDockableSelector.
	/// </summary>
	public class DefaultDockableSelector : DockableSelectorBase
	{
		#region Properties

		/// <summary>
		/// Only stored and returned here; it is separate from the inner control's ThemeName, which
		/// is what ShowThemeDesigner works with.
		/// </summary>
		string themeName;
		public string ThemeName
		{
			get
			{
				return themeName;
			}
			set
			{
				themeName = value;
			}
		}
		
		#endregion


		#region Constructor

		public DefaultDockableSelector() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// A click closes the selector and activates the window, while a plain selection change
			// only refreshes the description panel.
			radDockableSelector1.List.ItemClicked += new RadListViewEventHandler(radListView1_ItemClicked);
			radDockableSelector1.List.ItemSelected += new RadListViewEventHandler(List_ItemSelected);
		}

		private void List_ItemSelected(object sender, Telerik.WinControls.UI.RadListViewItem item)
		{
			// The description is copied only when it is not null, so a window without one leaves
			// the previous text on screen.
			if (((item as RadElement).Tag as IDockable).Description != null)
				radDockableSelector1.Description.Description = ((item as RadElement).Tag as IDockable).Description;
		}

		#endregion



		#region External

		
		public void ShowThemeDesigner()
		{
			// A null theme name is replaced with an empty string before the theme designer is
			// initialized for the inner control.
			if (this.radDockableSelector1.ThemeName == null)
			{
                this.radDockableSelector1.ThemeName = "";
			}

			IThemeBuilder themeBuilder = ThemeDesignerService.CreateDesignerInstance();

			themeBuilder.InitializeThemeDesignerForControl(this.radDockableSelector1);

			themeBuilder.ShowDialog();
		}
		#endregion

		#region IActiveInnertWindowList Members

		public override void OnSelectWindow()
		{
			// Each item carries its window in Tag, so activation takes it from there; with no
			// selection or a non-dockable tag nothing happens.
			Telerik.WinControls.UI.RadListViewItem item = this.radDockableSelector1.List.SelectedItem;
			if (item != null && (item as RadElement).Tag is IDockable)
			{
				IDockable window = (item as RadElement).Tag as IDockable;
				window.Activate();
			}
		}

		public override void OnSelectNextWindow()
		{
			// Wraps around: with 3 items and index 2 selected, the next call selects index 0.
			if (this.radDockableSelector1.List.SelectedIndex < radDockableSelector1.List.Items.Count - 1)
			{
				this.radDockableSelector1.List.SelectedIndex = radDockableSelector1.List.SelectedIndex + 1;
			}
			else
			{
				this.radDockableSelector1.List.SelectedIndex = 0;
			}
		}

		public override void HideSelector(bool selectWindow)
		{
			base.HideSelector(selectWindow);
			// The base hides the form and activates the selection first, and only then is the list
			// emptied; it is rebuilt on the next show.
			this.radDockableSelector1.List.Items.Clear();
		}

		#endregion

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if ( !DesignMode )
			{
				if ( Visible )
				{
					// Clears items and description text left from the last showing before the list
					// is rebuilt.
					radDockableSelector1.List.Items.Clear();
					radDockableSelector1.Description.Title = "";
					radDockableSelector1.Description.Description = "";
				
					//Do not change the Visible state of Hidden DockableWindows !!!
					bool itemFound = false;
					DockableWindowCollection col = dockingManager.GetManagedDockables( DockState.Floating | DockState.Docked | DockState.TabbedDocument | DockState.AutoHide );

					foreach ( IDockable window in col )
					{
						RadListViewItem item = new RadListViewItem( window.Text, window );
						radDockableSelector1.List.Items.Add( item );
                        // Compared as objects, so the match is by reference with the active window
                        // of the primary site.
                        if ((object)window == (object)dockingManager.PrimarySite.Active)
						{
							radDockableSelector1.List.SelectedItem = item;
							itemFound = true;
						}
					}

					// When the active window is not among the listed ones, the first entry is
					// selected instead.
					if ( !itemFound && radDockableSelector1.List.Items.Count > 0 )
					{
						radDockableSelector1.List.SelectedIndex = 0;
					}
				}
			}
		}

		private void radListView1_ItemClicked( object sender, RadListViewItem item )
		{
			// Passing true makes the base HideSelector call OnSelectWindow, activating the clicked
			// item's window.
			HideSelector( true );
		}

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

		private RadDockableSelector radDockableSelector1;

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
			this.radDockableSelector1 = new RadDockableSelector();
			((System.ComponentModel.ISupportInitialize)(this.radDockableSelector1)).BeginInit();
			this.SuspendLayout();
			// 
			// radDockableSelector1
			// 
			this.radDockableSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radDockableSelector1.Location = new System.Drawing.Point( 0, 0 );
			this.radDockableSelector1.Name = "radDockableSelector1";
			this.radDockableSelector1.RootElement.BorderThickness = new System.Windows.Forms.Padding( 1 );
			this.radDockableSelector1.Size = new System.Drawing.Size( 332, 274 );
			this.radDockableSelector1.TabIndex = 0;
			this.radDockableSelector1.Text = "radDockableSelector1";
			this.radDockableSelector1.ThemeName = "ControlDefault";
			// 
			// DefaultDockableSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 332, 274 );
			this.Controls.Add( this.radDockableSelector1 );
			this.Name = "DefaultDockableSelector";
			this.Text = "DefaultIDockableSelector";
			((System.ComponentModel.ISupportInitialize)(this.radDockableSelector1)).EndInit();
			this.ResumeLayout( false );

		}
		#endregion
	}
}
