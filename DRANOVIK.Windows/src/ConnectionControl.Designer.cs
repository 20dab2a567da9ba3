namespace DRANOVIK.Windows
{
	partial class ConnectionControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ConnectionControl ) );
			this.GB_Connection = new System.Windows.Forms.GroupBox( );
			this.CB_BaudRate = new Telerik.WinControls.UI.RadComboBox( );
			this.LB_BaudRate = new System.Windows.Forms.Label( );
			this.CB_Port = new Telerik.WinControls.UI.RadComboBox( );
			this.LB_Port = new System.Windows.Forms.Label( );
			this.PB = new System.Windows.Forms.PictureBox( );
			this.GB_Connection.SuspendLayout( );
			( (System.ComponentModel.ISupportInitialize)( this.CB_BaudRate ) ).BeginInit( );
			( (System.ComponentModel.ISupportInitialize)( this.CB_Port ) ).BeginInit( );
			( (System.ComponentModel.ISupportInitialize)( this.PB ) ).BeginInit( );
			this.SuspendLayout( );
			// 
			// GB_Connection
			// 
			this.GB_Connection.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.GB_Connection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.GB_Connection.Controls.Add( this.CB_BaudRate );
			this.GB_Connection.Controls.Add( this.LB_BaudRate );
			this.GB_Connection.Controls.Add( this.CB_Port );
			this.GB_Connection.Controls.Add( this.LB_Port );
			this.GB_Connection.Controls.Add( this.PB );
			this.GB_Connection.Location = new System.Drawing.Point( 3, 3 );
			this.GB_Connection.Name = "GB_Connection";
			this.GB_Connection.Padding = new System.Windows.Forms.Padding( 3, 3, 3, 0 );
			this.GB_Connection.Size = new System.Drawing.Size( 276, 80 );
			this.GB_Connection.TabIndex = 1;
			this.GB_Connection.TabStop = false;
			this.GB_Connection.Text = "Connection";
			// 
			// CB_BaudRate
			// 
			this.CB_BaudRate.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.CB_BaudRate.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.CB_BaudRate.DropDownSizingMode = Telerik.WinControls.UI.SizingMode.UpDownAndRightBottom;
			this.CB_BaudRate.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			this.CB_BaudRate.Location = new System.Drawing.Point( 142, 47 );
			this.CB_BaudRate.Margin = new System.Windows.Forms.Padding( 3, 3, 7, 0 );
			this.CB_BaudRate.Name = "CB_BaudRate";
			this.CB_BaudRate.RootElement.AccessibleDescription = null;
			this.CB_BaudRate.RootElement.AccessibleName = null;
			this.CB_BaudRate.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
			this.CB_BaudRate.RootElement.Text = null;
			this.CB_BaudRate.RootElement.ToolTipText = null;
			this.CB_BaudRate.Size = new System.Drawing.Size( 124, 20 );
			this.CB_BaudRate.TabIndex = 3;
			this.CB_BaudRate.SelectedIndexChanged += new System.EventHandler( this.CB_BaudRate_SelectedIndexChanged );
			// 
			// LB_BaudRate
			// 
			this.LB_BaudRate.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.LB_BaudRate.AutoSize = true;
			this.LB_BaudRate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LB_BaudRate.Location = new System.Drawing.Point( 78, 54 );
			this.LB_BaudRate.Margin = new System.Windows.Forms.Padding( 0 );
			this.LB_BaudRate.Name = "LB_BaudRate";
			this.LB_BaudRate.Size = new System.Drawing.Size( 53, 13 );
			this.LB_BaudRate.TabIndex = 2;
			this.LB_BaudRate.Text = "&Baudrate:";
			// 
			// CB_Port
			// 
			this.CB_Port.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.CB_Port.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.CB_Port.DropDownSizingMode = Telerik.WinControls.UI.SizingMode.UpDownAndRightBottom;
			this.CB_Port.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			this.CB_Port.Location = new System.Drawing.Point( 142, 19 );
			this.CB_Port.Margin = new System.Windows.Forms.Padding( 3, 3, 7, 3 );
			this.CB_Port.Name = "CB_Port";
			this.CB_Port.RootElement.AccessibleDescription = null;
			this.CB_Port.RootElement.AccessibleName = null;
			this.CB_Port.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
			this.CB_Port.RootElement.Text = null;
			this.CB_Port.RootElement.ToolTipText = null;
			this.CB_Port.Size = new System.Drawing.Size( 124, 20 );
			this.CB_Port.TabIndex = 1;
			this.CB_Port.SelectedIndexChanged += new System.EventHandler( this.CB_Port_SelectedIndexChanged );
			// 
			// LB_Port
			// 
			this.LB_Port.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.LB_Port.AutoSize = true;
			this.LB_Port.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LB_Port.Location = new System.Drawing.Point( 110, 26 );
			this.LB_Port.Margin = new System.Windows.Forms.Padding( 0 );
			this.LB_Port.Name = "LB_Port";
			this.LB_Port.Size = new System.Drawing.Size( 29, 13 );
			this.LB_Port.TabIndex = 0;
			this.LB_Port.Text = "&Port:";
			// 
			// PB
			// 
			this.PB.Image = ( (System.Drawing.Image)( resources.GetObject( "PB.Image" ) ) );
			this.PB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PB.Location = new System.Drawing.Point( 10, 19 );
			this.PB.Margin = new System.Windows.Forms.Padding( 7, 3, 3, 0 );
			this.PB.Name = "PB";
			this.PB.Size = new System.Drawing.Size( 48, 48 );
			this.PB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.PB.TabIndex = 7;
			this.PB.TabStop = false;
			// 
			// ConnectionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.Controls.Add( this.GB_Connection );
			this.Name = "ConnectionControl";
			this.Size = new System.Drawing.Size( 282, 86 );
			this.Validated += new System.EventHandler( this.ConnectionControl_Validated );
			this.Validating += new System.ComponentModel.CancelEventHandler( this.ConnectionControl_Validating );
			this.GB_Connection.ResumeLayout( false );
			this.GB_Connection.PerformLayout( );
			( (System.ComponentModel.ISupportInitialize)( this.CB_BaudRate ) ).EndInit( );
			( (System.ComponentModel.ISupportInitialize)( this.CB_Port ) ).EndInit( );
			( (System.ComponentModel.ISupportInitialize)( this.PB ) ).EndInit( );
			this.ResumeLayout( false );
		}
		#endregion

		private System.Windows.Forms.GroupBox GB_Connection;
		private Telerik.WinControls.UI.RadComboBox CB_BaudRate;
		private System.Windows.Forms.Label LB_BaudRate;
		private Telerik.WinControls.UI.RadComboBox CB_Port;
		private System.Windows.Forms.Label LB_Port;
		private System.Windows.Forms.PictureBox PB;
	}
}
