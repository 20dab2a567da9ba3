namespace DRANOVIK.Windows
{
	partial class SetupCountryEditor
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupCountryEditor));
			this.FLP = new System.Windows.Forms.FlowLayoutPanel();
			this.RB_ProductionMode = new System.Windows.Forms.RadioButton();
			this.RB_InstallationMode = new System.Windows.Forms.RadioButton();
			this.RB_NormalMode = new System.Windows.Forms.RadioButton();
			this.L_ModeText1 = new System.Windows.Forms.Label();
			this.P_Key = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.MTB_Key = new System.Windows.Forms.MaskedTextBox();
			this.L_ModeText2 = new System.Windows.Forms.Label();
			this.P_Id = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.MTB_Id = new System.Windows.Forms.MaskedTextBox();
			this.P_SendId = new System.Windows.Forms.Panel();
			this.B_SendId = new System.Windows.Forms.Button();
			this.P_Country = new System.Windows.Forms.Panel();
			this.CB_Countries = new Telerik.WinControls.UI.RadComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.P_SelectCountry = new System.Windows.Forms.Panel();
			this.B_Select = new System.Windows.Forms.Button();
			this.BW_Actualize = new System.ComponentModel.BackgroundWorker();
			this.GB_Mode = new System.Windows.Forms.GroupBox();
			this.FLP.SuspendLayout();
			this.P_Key.SuspendLayout();
			this.P_Id.SuspendLayout();
			this.P_SendId.SuspendLayout();
			this.P_Country.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CB_Countries)).BeginInit();
			this.P_SelectCountry.SuspendLayout();
			this.GB_Mode.SuspendLayout();
			this.SuspendLayout();
			// 
			// FLP
			// 
			resources.ApplyResources(this.FLP, "FLP");
			this.FLP.AllowDrop = true;
			this.FLP.Controls.Add(this.RB_ProductionMode);
			this.FLP.Controls.Add(this.RB_InstallationMode);
			this.FLP.Controls.Add(this.RB_NormalMode);
			this.FLP.Controls.Add(this.L_ModeText1);
			this.FLP.Controls.Add(this.P_Key);
			this.FLP.Controls.Add(this.L_ModeText2);
			this.FLP.Controls.Add(this.P_Id);
			this.FLP.Controls.Add(this.P_SendId);
			this.FLP.Controls.Add(this.P_Country);
			this.FLP.Controls.Add(this.P_SelectCountry);
			this.FLP.Name = "FLP";
			this.FLP.DragDrop += new System.Windows.Forms.DragEventHandler(this.FLP_DragDrop);
			// 
			// RB_ProductionMode
			// 
			resources.ApplyResources(this.RB_ProductionMode, "RB_ProductionMode");
			this.RB_ProductionMode.ForeColor = System.Drawing.Color.Red;
			this.RB_ProductionMode.Name = "RB_ProductionMode";
			this.RB_ProductionMode.Tag = "0";
			this.RB_ProductionMode.UseVisualStyleBackColor = true;
			this.RB_ProductionMode.CheckedChanged += new System.EventHandler(this.RB_ProductionMode_CheckedChanged);
			// 
			// RB_InstallationMode
			// 
			resources.ApplyResources(this.RB_InstallationMode, "RB_InstallationMode");
			this.RB_InstallationMode.Name = "RB_InstallationMode";
			this.RB_InstallationMode.Tag = "85";
			this.RB_InstallationMode.UseVisualStyleBackColor = true;
			this.RB_InstallationMode.CheckedChanged += new System.EventHandler(this.RB_InstallationMode_CheckedChanged);
			// 
			// RB_NormalMode
			// 
			resources.ApplyResources(this.RB_NormalMode, "RB_NormalMode");
			this.RB_NormalMode.Name = "RB_NormalMode";
			this.RB_NormalMode.Tag = "170";
			this.RB_NormalMode.UseVisualStyleBackColor = true;
			// 
			// L_ModeText1
			// 
			resources.ApplyResources(this.L_ModeText1, "L_ModeText1");
			this.L_ModeText1.MaximumSize = new System.Drawing.Size(188, 0);
			this.L_ModeText1.Name = "L_ModeText1";
			// 
			// P_Key
			// 
			resources.ApplyResources(this.P_Key, "P_Key");
			this.P_Key.Controls.Add(this.label2);
			this.P_Key.Controls.Add(this.MTB_Key);
			this.P_Key.Name = "P_Key";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// MTB_Key
			// 
			resources.ApplyResources(this.MTB_Key, "MTB_Key");
			this.MTB_Key.Name = "MTB_Key";
			// 
			// L_ModeText2
			// 
			resources.ApplyResources(this.L_ModeText2, "L_ModeText2");
			this.L_ModeText2.MaximumSize = new System.Drawing.Size(188, 0);
			this.L_ModeText2.Name = "L_ModeText2";
			// 
			// P_Id
			// 
			resources.ApplyResources(this.P_Id, "P_Id");
			this.P_Id.Controls.Add(this.label3);
			this.P_Id.Controls.Add(this.MTB_Id);
			this.P_Id.Name = "P_Id";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// MTB_Id
			// 
			resources.ApplyResources(this.MTB_Id, "MTB_Id");
			this.MTB_Id.BeepOnError = true;
			this.MTB_Id.HidePromptOnLeave = true;
			this.MTB_Id.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
			this.MTB_Id.Name = "MTB_Id";
			// 
			// P_SendId
			// 
			resources.ApplyResources(this.P_SendId, "P_SendId");
			this.P_SendId.Controls.Add(this.B_SendId);
			this.P_SendId.Name = "P_SendId";
			// 
			// B_SendId
			// 
			resources.ApplyResources(this.B_SendId, "B_SendId");
			this.B_SendId.Name = "B_SendId";
			this.B_SendId.UseVisualStyleBackColor = true;
			this.B_SendId.Click += new System.EventHandler(this.B_SendId_Click);
			// 
			// P_Country
			// 
			resources.ApplyResources(this.P_Country, "P_Country");
			this.P_Country.Controls.Add(this.CB_Countries);
			this.P_Country.Controls.Add(this.label1);
			this.P_Country.Name = "P_Country";
			// 
			// CB_Countries
			// 
			resources.ApplyResources(this.CB_Countries, "CB_Countries");
			this.CB_Countries.DblClickRotate = true;
			this.CB_Countries.DropDownMinSize = new System.Drawing.Size(200, 0);
			this.CB_Countries.DropDownSizingMode = Telerik.WinControls.UI.SizingMode.RightBottom;
			this.CB_Countries.Name = "CB_Countries";
			this.CB_Countries.RootElement.AccessibleDescription = resources.GetString("CB_Countries.RootElement.AccessibleDescription");
			this.CB_Countries.RootElement.AccessibleName = resources.GetString("CB_Countries.RootElement.AccessibleName");
			this.CB_Countries.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("CB_Countries.RootElement.Alignment")));
			this.CB_Countries.RootElement.AngleTransform = ((float)(resources.GetObject("CB_Countries.RootElement.AngleTransform")));
			this.CB_Countries.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
			this.CB_Countries.RootElement.FlipText = ((bool)(resources.GetObject("CB_Countries.RootElement.FlipText")));
			this.CB_Countries.RootElement.KeyTip = resources.GetString("CB_Countries.RootElement.KeyTip");
			this.CB_Countries.RootElement.RightToLeft = ((bool)(resources.GetObject("CB_Countries.RootElement.RightToLeft")));
			this.CB_Countries.RootElement.StringAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("CB_Countries.RootElement.StringAlignment")));
			this.CB_Countries.RootElement.Text = resources.GetString("CB_Countries.RootElement.Text");
			this.CB_Countries.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("CB_Countries.RootElement.TextOrientation")));
			this.CB_Countries.RootElement.ToolTipText = resources.GetString("CB_Countries.RootElement.ToolTipText");
			this.CB_Countries.Sorted = Telerik.WinControls.Enumerations.SortStyle.None;
			this.CB_Countries.SelectedIndexChanged += new System.EventHandler(this.CB_Countries_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// P_SelectCountry
			// 
			resources.ApplyResources(this.P_SelectCountry, "P_SelectCountry");
			this.P_SelectCountry.Controls.Add(this.B_Select);
			this.P_SelectCountry.Name = "P_SelectCountry";
			// 
			// B_Select
			// 
			resources.ApplyResources(this.B_Select, "B_Select");
			this.B_Select.Name = "B_Select";
			this.B_Select.UseVisualStyleBackColor = true;
			this.B_Select.Click += new System.EventHandler(this.B_SelectCountry_Click);
			// 
			// BW_Actualize
			// 
			this.BW_Actualize.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BW_DoWork);
			this.BW_Actualize.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BW_RunWorkerCompleted);
			// 
			// GB_Mode
			// 
			resources.ApplyResources(this.GB_Mode, "GB_Mode");
			this.GB_Mode.Controls.Add(this.FLP);
			this.GB_Mode.Name = "GB_Mode";
			this.GB_Mode.TabStop = false;
			// 
			// SetupCountryEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.GB_Mode);
			this.Name = "SetupCountryEditor";
			this.FLP.ResumeLayout(false);
			this.FLP.PerformLayout();
			this.P_Key.ResumeLayout(false);
			this.P_Key.PerformLayout();
			this.P_Id.ResumeLayout(false);
			this.P_Id.PerformLayout();
			this.P_SendId.ResumeLayout(false);
			this.P_Country.ResumeLayout(false);
			this.P_Country.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.CB_Countries)).EndInit();
			this.P_SelectCountry.ResumeLayout(false);
			this.GB_Mode.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.FlowLayoutPanel FLP;
		private System.Windows.Forms.Label L_ModeText1;
		private System.Windows.Forms.Panel P_Key;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MaskedTextBox MTB_Key;
		private System.Windows.Forms.Label L_ModeText2;
		private System.Windows.Forms.Panel P_Id;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.MaskedTextBox MTB_Id;
		private System.Windows.Forms.Panel P_SendId;
		private System.Windows.Forms.Button B_SendId;
		private System.Windows.Forms.Panel P_SelectCountry;
		private System.Windows.Forms.Button B_Select;
		private System.Windows.Forms.Panel P_Country;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.BackgroundWorker BW_Actualize;
		private System.Windows.Forms.GroupBox GB_Mode;
		private Telerik.WinControls.UI.RadComboBox CB_Countries;
		private System.Windows.Forms.RadioButton RB_ProductionMode;
		private System.Windows.Forms.RadioButton RB_InstallationMode;
		private System.Windows.Forms.RadioButton RB_NormalMode;
	}
}
