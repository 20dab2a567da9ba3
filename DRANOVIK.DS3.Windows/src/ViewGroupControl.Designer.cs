using DRANOVIK.DS3.Core;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows
{
	partial class ViewGroupControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private RadCheckBox CB_Show;
		private LayoutGroupBox GB;
		private LayoutPanel FLP;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			GB = new LayoutGroupBox();
			FLP = new LayoutPanel();
			CB_Show = new RadCheckBox();
			GB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(CB_Show)).BeginInit();
			SuspendLayout();
			// 
			// GB
			// 
			GB.AutoSize = true;
			GB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			GB.Controls.Add(FLP);
			GB.Dock = System.Windows.Forms.DockStyle.Fill;
			GB.Location = new System.Drawing.Point(0, 0);
			GB.Margin = new System.Windows.Forms.Padding(0);
			GB.MinimumSize = new System.Drawing.Size(50, 0);
			GB.Name = "GB";
			GB.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			GB.Size = new System.Drawing.Size(54, 50);
			GB.TabIndex = 0;
			GB.TabStop = false;
			//
			// FLP
			// 
			FLP.AutoSize = true;
			FLP.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			FLP.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			FLP.Location = new System.Drawing.Point(15, 19);
			FLP.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
			FLP.Name = "FLP";
			FLP.Size = new System.Drawing.Size(0, 0);
			FLP.TabIndex = 0;
			FLP.WrapContents = false;
			// 
			// CB_Show
			// 
			CB_Show.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			CB_Show.Location = new System.Drawing.Point(6, 0);
			CB_Show.Name = "CB_Show";
			CB_Show.RootElement.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			CB_Show.Size = new System.Drawing.Size(45, 17);
			CB_Show.TabIndex = 5;
			CB_Show.Text = "XXX";
			CB_Show.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
			CB_Show.ToggleStateChanged += CB_Show_ToggleStateChanged;
			// 
			// ViewGroupControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			Controls.Add(CB_Show);
			Controls.Add(GB);
			MinimumSize = new System.Drawing.Size(50, 50);
			Name = "ViewGroupControl";
			Size = new System.Drawing.Size(54, 50);
            this.GB.ResumeLayout(false);
            this.GB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CB_Show)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion
	}
}
