namespace DRANOVIK.DS3.Windows.Client
{
    public partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            Telerik.WinControls.UI.RadRibbonBarCommandTab radRibbonBarCommandTab1 = new Telerik.WinControls.UI.RadRibbonBarCommandTab();
            Telerik.WinControls.UI.RadRibbonBarCommandTab radRibbonBarCommandTab2 = new Telerik.WinControls.UI.RadRibbonBarCommandTab();
            this.DM = new Telerik.WinControls.Docking.DockingManager();
            this.DP_Inverters = new Telerik.WinControls.Docking.DockPanel();
            this.TV_Inverters = new Telerik.WinControls.UI.RadTreeView();
            this.IL_InverterTypes = new System.Windows.Forms.ImageList(this.components);
            this.TB_Inverter = new Telerik.WinControls.UI.ContextualTabGroup();
            this.RBC_Home_Configuration = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.BE_LoadConfiguration = new Telerik.WinControls.UI.RadButtonElement();
            this.BG_ConfigurationGroup = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.BE_SaveConfiguration = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_RemoveConfiguration = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_HomeNew_SearchInverter = new Telerik.WinControls.UI.RadButtonElement();
            this.radRibbonBarButtonGroup3 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.BE_HomeNew_NewGroup = new Telerik.WinControls.UI.RadButtonElement();
            this.radButtonElement1 = new Telerik.WinControls.UI.RadButtonElement();
            this.RBC_Home_Selection = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.BE_Home_SelectionShow = new Telerik.WinControls.UI.RadButtonElement();
            this.BG_Home_Registration_2 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.BE_Home_SelectionEdit = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_SelectionDelete = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_SelectionFirmwareUpdate = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_Selection_SyncClock = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_Selection_ErrorLogs = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_Selection_GridSelection = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_Selection_BackToProductionMode = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_Selection_Downgrade = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_Selection_SelfTest = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Home_Selection_Snapshot = new Telerik.WinControls.UI.RadButtonElement();
            this.RBC_Home_Settings = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.BG_Home_Settings_1 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.BE_Language_German = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Language_English = new Telerik.WinControls.UI.RadButtonElement();
            this.BG_Home_Settings_2 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.BE_CheckForUpdates = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_About = new Telerik.WinControls.UI.RadButtonElement();
            this.BG_Home_Settings_3 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.SBE_Logging = new Telerik.WinControls.UI.RadSplitButtonElement();
            this.MSI_Options = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.MI_LoggingExplore = new Telerik.WinControls.UI.RadMenuItem();
            this.MI_LoggingDeleteAll = new Telerik.WinControls.UI.RadMenuItem();
            this.RBC_Home_Monitoring = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.radRibbonBarButtonGroup1 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.BE_SolarSenosr = new Telerik.WinControls.UI.RadButtonElement();
            this.radRibbonBarButtonGroup2 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.BE_Record = new Telerik.WinControls.UI.RadButtonElement();
            this.DD_Dataset = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.CbItem_Support = new Telerik.WinControls.UI.RadMenuItem();
            this.CbItem_Development = new Telerik.WinControls.UI.RadMenuItem();
            this.CbItem_FieldTest = new Telerik.WinControls.UI.RadMenuItem();
            this.CbItem_Production = new Telerik.WinControls.UI.RadMenuItem();
            this.CbItem_ClimateTesting = new Telerik.WinControls.UI.RadMenuItem();
            this.radRibbonBarChunk1 = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.BE_BinToDat = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Installation = new Telerik.WinControls.UI.RadButtonElement();
            this.TI_Home = new Telerik.WinControls.UI.TabItem();
            this.RBC_Inverter_UpdateInverter = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.BE_Inverter_SendActual = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Inverter_SendAll = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Inverter_SaveToEeprom = new Telerik.WinControls.UI.RadButtonElement();
            this.RBC_Inverter_UpdateView = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.BE_Inverter_Refresh = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_Inverter_RefreshAutomatic = new Telerik.WinControls.UI.RadButtonElement();
            this.RE_Inverter_Undo = new Telerik.WinControls.UI.RadButtonElement();
            this.RBC_ManageSettings = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.BE_SaveSettings = new Telerik.WinControls.UI.RadButtonElement();
            this.BE_LoadSettings = new Telerik.WinControls.UI.RadButtonElement();
            this.TI_Inverter = new Telerik.WinControls.UI.TabItem();
            this.IL_Tree = new System.Windows.Forms.ImageList(this.components);
            this.TM_AutoRefresh = new System.Windows.Forms.Timer(this.components);
            this.RB_Main = new Telerik.WinControls.UI.RadRibbonBar();


            this.OFD_OpenConfiguration = new System.Windows.Forms.OpenFileDialog();
            this.SFD_SaveConfiguration = new System.Windows.Forms.SaveFileDialog();
            this.radButtonElement3 = new Telerik.WinControls.UI.RadButtonElement();
            this.radButtonElement4 = new Telerik.WinControls.UI.RadButtonElement();
            this.radButtonElement5 = new Telerik.WinControls.UI.RadButtonElement();
            this.SFD_SaveSettings = new System.Windows.Forms.SaveFileDialog();
            this.OFD_LoadSettings = new System.Windows.Forms.OpenFileDialog();
            this.MI_1 = new Telerik.WinControls.UI.RadMenuItem();
            this.MI_2 = new Telerik.WinControls.UI.RadMenuItem();
            this.MI_3 = new Telerik.WinControls.UI.RadMenuItem();
            this.TT = new System.Windows.Forms.ToolTip(this.components);
            this.CMS_Inverters = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RBC_Home_Operations = new Telerik.WinControls.UI.RadRibbonBarChunk();
            this.BE_Operation_Batch = new Telerik.WinControls.UI.RadButtonElement();
            this.rootRadElement1 = new Telerik.WinControls.RootRadElement();
            ((System.ComponentModel.ISupportInitialize)(this.DM)).BeginInit();
            this.DM.PrimarySiteComponent.SuspendLayout();
            this.DM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DP_Inverters)).BeginInit();
            this.DP_Inverters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TV_Inverters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RB_Main)).BeginInit();
            this.CMS_Inverters.SuspendLayout();
            this.SuspendLayout();
            // 
            // DM
            // 
            this.DM.ActiveDocument = null;
            this.DM.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.DM.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.DM, "DM");
            this.DM.LayoutTree = resources.GetString("DM.LayoutTree");
            this.DM.Name = "DM";
            // 
            // DM.PrimarySite
            // 
            this.DM.PrimarySiteComponent.ActiveDocument = null;
            this.DM.PrimarySiteComponent.Controls.Add(this.DP_Inverters);
            resources.ApplyResources(this.DM.PrimarySiteComponent, "DM.PrimarySite");
            this.DM.PrimarySiteComponent.Name = "PrimarySite";
            this.DM.PrimarySiteComponent.PresenterMinSize = 25;
            this.DM.SizeWeight = 0.5D;
            this.DM.TdiContainerVisible = true;
            this.DM.ThemeName = null;
            // 
            // DP_Inverters
            // 
            this.DP_Inverters.BackColor = System.Drawing.SystemColors.ControlLight;
            this.DP_Inverters.CloseButtonVisible = false;
            this.DP_Inverters.Controls.Add(this.TV_Inverters);
            this.DP_Inverters.Description = null;
            resources.ApplyResources(this.DP_Inverters, "DP_Inverters");
            this.DP_Inverters.DockState = Telerik.WinControls.Docking.DockState.DockedLeft;
            this.DP_Inverters.DropDownButtonVisible = false;
            this.DP_Inverters.ID = new System.Guid("f8fd28ac-13b1-4de0-836c-682a9606a7fa");
            this.DP_Inverters.Name = "DP_Inverters";
            this.DP_Inverters.PreferredDockSize = new System.Drawing.Size(250, 583);
            this.DP_Inverters.PreferredFloatSize = new System.Drawing.Size(150, 300);
            this.DP_Inverters.TabStripVisible = false;
            // 
            // TV_Inverters
            // 
            resources.ApplyResources(this.TV_Inverters, "TV_Inverters");
            this.TV_Inverters.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.TV_Inverters.AllowDragDropBetweenTreeViews = false;
            this.TV_Inverters.AllowPlusMinusAnimation = true;
            this.TV_Inverters.AutoScrollOnDragDrop = false;
            this.TV_Inverters.BackColor = System.Drawing.Color.Transparent;
            this.TV_Inverters.Cursor = System.Windows.Forms.Cursors.Default;
            this.TV_Inverters.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TV_Inverters.FullRowSelect = true;
            this.TV_Inverters.ImageList = this.IL_InverterTypes;
            this.TV_Inverters.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.TV_Inverters.ItemHeight = 24;
            this.TV_Inverters.Name = "TV_Inverters";
            this.TV_Inverters.ThemeName = "ControlDefault";
            this.TV_Inverters.Selected += new System.EventHandler(this.TV_Inverters_Selected);
            this.TV_Inverters.NodeCheckedChanged += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.TV_Inverters_NodeCheckedChanged);
            this.TV_Inverters.DoubleClick += new System.EventHandler(this.TV_Inverters_DoubleClick);
            // 
            // IL_InverterTypes
            // 
            this.IL_InverterTypes.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("IL_InverterTypes.ImageStream"));
            this.IL_InverterTypes.TransparentColor = System.Drawing.Color.Transparent;
            this.IL_InverterTypes.Images.SetKeyName(0, "server.png");
            this.IL_InverterTypes.Images.SetKeyName(1, "cube_yellow.png");
            this.IL_InverterTypes.Images.SetKeyName(2, "cubes.png");
            this.IL_InverterTypes.Images.SetKeyName(3, "cabinet.png");
            this.IL_InverterTypes.Images.SetKeyName(4, "warning_small.png");
            // 
            // TB_Inverter
            // 
            this.TB_Inverter.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.Auto;
            this.TB_Inverter.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(165)))), ((int)(((byte)(226)))), ((int)(((byte)(142)))));
            this.TB_Inverter.Name = "TB_Inverter";
            resources.ApplyResources(this.TB_Inverter, "TB_Inverter");
            this.TB_Inverter.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            // 
            // RBC_Home_Configuration
            // 
            this.RBC_Home_Configuration.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_LoadConfiguration,
            this.BG_ConfigurationGroup,
            this.BE_HomeNew_SearchInverter,
            this.radRibbonBarButtonGroup3});
            this.RBC_Home_Configuration.Name = "RBC_Home_Configuration";
            this.RBC_Home_Configuration.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.RBC_Home_Configuration, "RBC_Home_Configuration");
            // 
            // BE_LoadConfiguration
            // 
            this.BE_LoadConfiguration.CanFocus = true;
            this.BE_LoadConfiguration.Class = "RibbonBarButtonElement";
            this.BE_LoadConfiguration.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.folder1;
            this.BE_LoadConfiguration.Name = "BE_LoadConfiguration";
            this.BE_LoadConfiguration.Tag = "load_configuration";
            resources.ApplyResources(this.BE_LoadConfiguration, "BE_LoadConfiguration");
            this.BE_LoadConfiguration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_LoadConfiguration.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BG_ConfigurationGroup
            // 
            this.BG_ConfigurationGroup.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_SaveConfiguration,
            this.BE_RemoveConfiguration});
            this.BG_ConfigurationGroup.Name = "BG_ConfigurationGroup";
            this.BG_ConfigurationGroup.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.BG_ConfigurationGroup.ShowBackColor = false;
            this.BG_ConfigurationGroup.ShowBorder = false;
            resources.ApplyResources(this.BG_ConfigurationGroup, "BG_ConfigurationGroup");
            // 
            // BE_SaveConfiguration
            // 
            this.BE_SaveConfiguration.CanFocus = true;
            this.BE_SaveConfiguration.Class = "RibbonBarButtonElement";
            resources.ApplyResources(this.BE_SaveConfiguration, "BE_SaveConfiguration");
            this.BE_SaveConfiguration.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.disks;
            this.BE_SaveConfiguration.Name = "BE_SaveConfiguration";
            this.BE_SaveConfiguration.Tag = "save_configuration";
            this.BE_SaveConfiguration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_SaveConfiguration.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_RemoveConfiguration
            // 
            this.BE_RemoveConfiguration.CanFocus = true;
            this.BE_RemoveConfiguration.Class = "RibbonBarButtonElement";
            resources.ApplyResources(this.BE_RemoveConfiguration, "BE_RemoveConfiguration");
            this.BE_RemoveConfiguration.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.delete2;
            this.BE_RemoveConfiguration.Name = "BE_RemoveConfiguration";
            this.BE_RemoveConfiguration.Tag = "remove_configuration";
            this.BE_RemoveConfiguration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_RemoveConfiguration.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_HomeNew_SearchInverter
            // 
            this.BE_HomeNew_SearchInverter.CanFocus = true;
            this.BE_HomeNew_SearchInverter.Class = "RibbonBarButtonElement";
            this.BE_HomeNew_SearchInverter.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.server_view;
            this.BE_HomeNew_SearchInverter.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_HomeNew_SearchInverter.Name = "BE_HomeNew_SearchInverter";
            this.BE_HomeNew_SearchInverter.Tag = "new_search";
            resources.ApplyResources(this.BE_HomeNew_SearchInverter, "BE_HomeNew_SearchInverter");
            this.BE_HomeNew_SearchInverter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_HomeNew_SearchInverter.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // radRibbonBarButtonGroup3
            // 
            this.radRibbonBarButtonGroup3.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_HomeNew_NewGroup,
            this.radButtonElement1});
            this.radRibbonBarButtonGroup3.Name = "radRibbonBarButtonGroup3";
            this.radRibbonBarButtonGroup3.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.radRibbonBarButtonGroup3.ShowBackColor = false;
            this.radRibbonBarButtonGroup3.ShowBorder = false;
            resources.ApplyResources(this.radRibbonBarButtonGroup3, "radRibbonBarButtonGroup3");
            // 
            // BE_HomeNew_NewGroup
            // 
            this.BE_HomeNew_NewGroup.CanFocus = true;
            this.BE_HomeNew_NewGroup.Class = "RibbonBarButtonElement";
            this.BE_HomeNew_NewGroup.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.folder_add1;
            this.BE_HomeNew_NewGroup.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_HomeNew_NewGroup.Name = "BE_HomeNew_NewGroup";
            this.BE_HomeNew_NewGroup.Tag = "new_group";
            this.BE_HomeNew_NewGroup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_HomeNew_NewGroup.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // radButtonElement1
            // 
            this.radButtonElement1.CanFocus = true;
            this.radButtonElement1.Class = "RibbonBarButtonElement";
            resources.ApplyResources(this.radButtonElement1, "radButtonElement1");
            this.radButtonElement1.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.media_eject;
            this.radButtonElement1.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radButtonElement1.Name = "radButtonElement1";
            this.radButtonElement1.Tag = "disconnect_Port";
            this.radButtonElement1.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // RBC_Home_Selection
            // 
            this.RBC_Home_Selection.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_Home_SelectionShow,
            this.BG_Home_Registration_2,
            this.BE_Home_SelectionFirmwareUpdate,
            this.BE_Home_Selection_SyncClock,
            this.BE_Home_Selection_ErrorLogs,
            this.BE_Home_Selection_GridSelection,
            this.BE_Home_Selection_BackToProductionMode,
            this.BE_Home_Selection_Downgrade,
            this.BE_Home_Selection_SelfTest,
            this.BE_Home_Selection_Snapshot});
            this.RBC_Home_Selection.MaxSize = new System.Drawing.Size(0, 0);
            this.RBC_Home_Selection.MinSize = new System.Drawing.Size(0, 0);
            this.RBC_Home_Selection.Name = "RBC_Home_Selection";
            this.RBC_Home_Selection.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.RBC_Home_Selection, "RBC_Home_Selection");
            // 
            // BE_Home_SelectionShow
            // 
            this.BE_Home_SelectionShow.CanFocus = true;
            this.BE_Home_SelectionShow.Class = "RibbonBarButtonElement";
            this.BE_Home_SelectionShow.Enabled = false;
            this.BE_Home_SelectionShow.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.server_to_client;
            this.BE_Home_SelectionShow.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Home_SelectionShow.Name = "BE_Home_SelectionShow";
            this.BE_Home_SelectionShow.Tag = "registration_show";
            resources.ApplyResources(this.BE_Home_SelectionShow, "BE_Home_SelectionShow");
            this.BE_Home_SelectionShow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_SelectionShow.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BG_Home_Registration_2
            // 
            this.BG_Home_Registration_2.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_Home_SelectionEdit,
            this.BE_Home_SelectionDelete});
            this.BG_Home_Registration_2.MinSize = new System.Drawing.Size(22, 22);
            this.BG_Home_Registration_2.Name = "BG_Home_Registration_2";
            this.BG_Home_Registration_2.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.BG_Home_Registration_2.Padding = new System.Windows.Forms.Padding(1);
            this.BG_Home_Registration_2.ShowBackColor = false;
            this.BG_Home_Registration_2.ShowBorder = false;
            resources.ApplyResources(this.BG_Home_Registration_2, "BG_Home_Registration_2");
            // 
            // BE_Home_SelectionEdit
            // 
            this.BE_Home_SelectionEdit.CanFocus = true;
            this.BE_Home_SelectionEdit.Class = "RibbonBarButtonElement";
            this.BE_Home_SelectionEdit.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.folder_edit;
            this.BE_Home_SelectionEdit.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Home_SelectionEdit.Name = "BE_Home_SelectionEdit";
            this.BE_Home_SelectionEdit.Tag = "group_edit";
            this.BE_Home_SelectionEdit.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_SelectionDelete
            // 
            this.BE_Home_SelectionDelete.CanFocus = true;
            this.BE_Home_SelectionDelete.Class = "RibbonBarButtonElement";
            this.BE_Home_SelectionDelete.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.delete2;
            this.BE_Home_SelectionDelete.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Home_SelectionDelete.Name = "BE_Home_SelectionDelete";
            this.BE_Home_SelectionDelete.Tag = "group_delete";
            this.BE_Home_SelectionDelete.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_SelectionFirmwareUpdate
            // 
            this.BE_Home_SelectionFirmwareUpdate.CanFocus = true;
            this.BE_Home_SelectionFirmwareUpdate.Class = "RibbonBarButtonElement";
            this.BE_Home_SelectionFirmwareUpdate.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.box_software;
            this.BE_Home_SelectionFirmwareUpdate.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Home_SelectionFirmwareUpdate.Name = "BE_Home_SelectionFirmwareUpdate";
            this.BE_Home_SelectionFirmwareUpdate.Tag = "firmware_update";
            resources.ApplyResources(this.BE_Home_SelectionFirmwareUpdate, "BE_Home_SelectionFirmwareUpdate");
            this.BE_Home_SelectionFirmwareUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_SelectionFirmwareUpdate.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_Selection_SyncClock
            // 
            this.BE_Home_Selection_SyncClock.CanFocus = true;
            this.BE_Home_Selection_SyncClock.Class = "RibbonBarButtonElement";
            this.BE_Home_Selection_SyncClock.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.date_time;
            this.BE_Home_Selection_SyncClock.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Home_Selection_SyncClock.Name = "BE_Home_Selection_SyncClock";
            this.BE_Home_Selection_SyncClock.Tag = "sync_clock";
            resources.ApplyResources(this.BE_Home_Selection_SyncClock, "BE_Home_Selection_SyncClock");
            this.BE_Home_Selection_SyncClock.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_Selection_SyncClock.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_Selection_ErrorLogs
            // 
            this.BE_Home_Selection_ErrorLogs.CanFocus = true;
            this.BE_Home_Selection_ErrorLogs.Class = "RibbonBarButtonElement";
            this.BE_Home_Selection_ErrorLogs.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.inbox_into;
            this.BE_Home_Selection_ErrorLogs.Name = "BE_Home_Selection_ErrorLogs";
            this.BE_Home_Selection_ErrorLogs.Tag = "errorlogs";
            resources.ApplyResources(this.BE_Home_Selection_ErrorLogs, "BE_Home_Selection_ErrorLogs");
            this.BE_Home_Selection_ErrorLogs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_Selection_ErrorLogs.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_Selection_GridSelection
            // 
            this.BE_Home_Selection_GridSelection.CanFocus = true;
            this.BE_Home_Selection_GridSelection.Class = "RibbonBarButtonElement";
            this.BE_Home_Selection_GridSelection.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.preferences1;
            this.BE_Home_Selection_GridSelection.Name = "BE_Home_Selection_GridSelection";
            this.BE_Home_Selection_GridSelection.Tag = "country_setup";
            resources.ApplyResources(this.BE_Home_Selection_GridSelection, "BE_Home_Selection_GridSelection");
            this.BE_Home_Selection_GridSelection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_Selection_GridSelection.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_Selection_BackToProductionMode
            // 
            this.BE_Home_Selection_BackToProductionMode.CanFocus = true;
            this.BE_Home_Selection_BackToProductionMode.Class = "RibbonBarButtonElement";
            this.BE_Home_Selection_BackToProductionMode.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.gears_run;
            this.BE_Home_Selection_BackToProductionMode.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Home_Selection_BackToProductionMode.Name = "BE_Home_Selection_BackToProductionMode";
            this.BE_Home_Selection_BackToProductionMode.Tag = "back_to_production";
            resources.ApplyResources(this.BE_Home_Selection_BackToProductionMode, "BE_Home_Selection_BackToProductionMode");
            this.BE_Home_Selection_BackToProductionMode.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_Selection_BackToProductionMode.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_Selection_Downgrade
            // 
            this.BE_Home_Selection_Downgrade.CanFocus = true;
            this.BE_Home_Selection_Downgrade.Class = "RibbonBarButtonElement";
            this.BE_Home_Selection_Downgrade.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.server_preferences1;
            this.BE_Home_Selection_Downgrade.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Home_Selection_Downgrade.Name = "BE_Home_Selection_Downgrade";
            this.BE_Home_Selection_Downgrade.Tag = "downgrade";
            resources.ApplyResources(this.BE_Home_Selection_Downgrade, "BE_Home_Selection_Downgrade");
            this.BE_Home_Selection_Downgrade.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_Selection_Downgrade.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_Selection_SelfTest
            // 
            this.BE_Home_Selection_SelfTest.CanFocus = true;
            this.BE_Home_Selection_SelfTest.Class = "RibbonBarButtonElement";
            this.BE_Home_Selection_SelfTest.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.console_network;
            this.BE_Home_Selection_SelfTest.Name = "BE_Home_Selection_SelfTest";
            this.BE_Home_Selection_SelfTest.Tag = "self_test";
            resources.ApplyResources(this.BE_Home_Selection_SelfTest, "BE_Home_Selection_SelfTest");
            this.BE_Home_Selection_SelfTest.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_Selection_SelfTest.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Home_Selection_Snapshot
            // 
            this.BE_Home_Selection_Snapshot.CanFocus = true;
            this.BE_Home_Selection_Snapshot.Class = "RibbonBarButtonElement";
            this.BE_Home_Selection_Snapshot.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.camera2;
            this.BE_Home_Selection_Snapshot.Name = "BE_Home_Selection_Snapshot";
            this.BE_Home_Selection_Snapshot.Tag = "snapshot";
            resources.ApplyResources(this.BE_Home_Selection_Snapshot, "BE_Home_Selection_Snapshot");
            this.BE_Home_Selection_Snapshot.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Home_Selection_Snapshot.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // RBC_Home_Settings
            // 
            this.RBC_Home_Settings.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BG_Home_Settings_1,
            this.BG_Home_Settings_2,
            this.BG_Home_Settings_3});
            this.RBC_Home_Settings.Name = "RBC_Home_Settings";
            this.RBC_Home_Settings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.RBC_Home_Settings, "RBC_Home_Settings");
            // 
            // BG_Home_Settings_1
            // 
            this.BG_Home_Settings_1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_Language_German,
            this.BE_Language_English});
            this.BG_Home_Settings_1.MinSize = new System.Drawing.Size(22, 22);
            this.BG_Home_Settings_1.Name = "BG_Home_Settings_1";
            this.BG_Home_Settings_1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.BG_Home_Settings_1.ShowBackColor = false;
            this.BG_Home_Settings_1.ShowBorder = false;
            resources.ApplyResources(this.BG_Home_Settings_1, "BG_Home_Settings_1");
            // 
            // BE_Language_German
            // 
            this.BE_Language_German.CanFocus = true;
            this.BE_Language_German.Class = "RibbonBarButtonElement";
            resources.ApplyResources(this.BE_Language_German, "BE_Language_German");
            this.BE_Language_German.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.flag_germany;
            this.BE_Language_German.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Language_German.Name = "BE_Language_German";
            this.BE_Language_German.Tag = "options_german";
            this.BE_Language_German.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_Language_English
            // 
            this.BE_Language_English.CanFocus = true;
            this.BE_Language_English.Class = "RibbonBarButtonElement";
            resources.ApplyResources(this.BE_Language_English, "BE_Language_English");
            this.BE_Language_English.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.flag_great_britain;
            this.BE_Language_English.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Language_English.Name = "BE_Language_English";
            this.BE_Language_English.Tag = "options_english";
            this.BE_Language_English.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BG_Home_Settings_2
            // 
            this.BG_Home_Settings_2.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_CheckForUpdates,
            this.BE_About});
            this.BG_Home_Settings_2.MinSize = new System.Drawing.Size(22, 22);
            this.BG_Home_Settings_2.Name = "BG_Home_Settings_2";
            this.BG_Home_Settings_2.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.BG_Home_Settings_2.Padding = new System.Windows.Forms.Padding(1);
            this.BG_Home_Settings_2.ShowBackColor = false;
            this.BG_Home_Settings_2.ShowBorder = false;
            resources.ApplyResources(this.BG_Home_Settings_2, "BG_Home_Settings_2");
            // 
            // BE_CheckForUpdates
            // 
            this.BE_CheckForUpdates.CanFocus = true;
            this.BE_CheckForUpdates.Class = "RibbonBarButtonElement";
            resources.ApplyResources(this.BE_CheckForUpdates, "BE_CheckForUpdates");
            this.BE_CheckForUpdates.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.earth_view;
            this.BE_CheckForUpdates.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_CheckForUpdates.Name = "BE_CheckForUpdates";
            this.BE_CheckForUpdates.Tag = "options_update";
            this.BE_CheckForUpdates.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BE_About
            // 
            this.BE_About.CanFocus = true;
            this.BE_About.Class = "RibbonBarButtonElement";
            resources.ApplyResources(this.BE_About, "BE_About");
            this.BE_About.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.information;
            this.BE_About.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_About.Name = "BE_About";
            this.BE_About.Tag = "about";
            this.BE_About.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // BG_Home_Settings_3
            // 
            this.BG_Home_Settings_3.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.SBE_Logging});
            this.BG_Home_Settings_3.Name = "BG_Home_Settings_3";
            this.BG_Home_Settings_3.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.BG_Home_Settings_3.ShowBackColor = false;
            this.BG_Home_Settings_3.ShowBorder = false;
            resources.ApplyResources(this.BG_Home_Settings_3, "BG_Home_Settings_3");
            // 
            // SBE_Logging
            // 
            this.SBE_Logging.ArrowButtonMinSize = new System.Drawing.Size(12, 12);
            this.SBE_Logging.AutoToolTip = true;
            this.SBE_Logging.ClickMode = Telerik.WinControls.ClickMode.Hover;
            this.SBE_Logging.DefaultItem = null;
            this.SBE_Logging.DropDownDirection = Telerik.WinControls.UI.RadDirection.Down;
            this.SBE_Logging.ExpandArrowButton = false;
            this.SBE_Logging.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.SBE_Logging.HasTwoColumnDropDown = false;
            this.SBE_Logging.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.log24;
            this.SBE_Logging.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.MSI_Options,
            this.MI_LoggingExplore,
            this.MI_LoggingDeleteAll});
            this.SBE_Logging.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.SBE_Logging.MinSize = new System.Drawing.Size(65, 10);
            this.SBE_Logging.Name = "SBE_Logging";
            this.SBE_Logging.Padding = new System.Windows.Forms.Padding(0, 1, 2, 2);
            this.SBE_Logging.ShowArrow = false;
            resources.ApplyResources(this.SBE_Logging, "SBE_Logging");
            this.SBE_Logging.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.SBE_Logging.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // MSI_Options
            // 
            this.MSI_Options.DropDownHeaderImage = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.brush4;
            this.MSI_Options.DropDownHeaderText = "Logging setup";
            this.MSI_Options.Name = "MSI_Options";
            resources.ApplyResources(this.MSI_Options, "MSI_Options");
            // 
            // MI_LoggingExplore
            // 
            this.MI_LoggingExplore.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.folder;
            this.MI_LoggingExplore.Name = "MI_LoggingExplore";
            resources.ApplyResources(this.MI_LoggingExplore, "MI_LoggingExplore");
            this.MI_LoggingExplore.Click += new System.EventHandler(this.MI_LoggingExplore_Click);
            // 
            // MI_LoggingDeleteAll
            // 
            resources.ApplyResources(this.MI_LoggingDeleteAll, "MI_LoggingDeleteAll");
            this.MI_LoggingDeleteAll.Name = "MI_LoggingDeleteAll";
            this.MI_LoggingDeleteAll.Click += new System.EventHandler(this.MI_LoggingDeleteAll_Click);
            // 
            // RBC_Home_Monitoring
            // 
            this.RBC_Home_Monitoring.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radRibbonBarButtonGroup1,
            this.radRibbonBarButtonGroup2});
            this.RBC_Home_Monitoring.Name = "RBC_Home_Monitoring";
            this.RBC_Home_Monitoring.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.RBC_Home_Monitoring, "RBC_Home_Monitoring");
            // 
            // radRibbonBarButtonGroup1
            // 
            this.radRibbonBarButtonGroup1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_SolarSenosr});
            this.radRibbonBarButtonGroup1.Name = "radRibbonBarButtonGroup1";
            this.radRibbonBarButtonGroup1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.radRibbonBarButtonGroup1.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup1.ShowBackColor = false;
            this.radRibbonBarButtonGroup1.ShowBorder = false;
            resources.ApplyResources(this.radRibbonBarButtonGroup1, "radRibbonBarButtonGroup1");
            // 
            // BE_SolarSenosr
            // 
            this.BE_SolarSenosr.CanFocus = true;
            this.BE_SolarSenosr.Class = "RibbonBarButtonElement";
            this.BE_SolarSenosr.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.earth_view;
            this.BE_SolarSenosr.Name = "BE_SolarSenosr";
            this.BE_SolarSenosr.Tag = "solarsensor";
            resources.ApplyResources(this.BE_SolarSenosr, "BE_SolarSenosr");
            this.BE_SolarSenosr.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BE_SolarSenosr.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // radRibbonBarButtonGroup2
            // 
            this.radRibbonBarButtonGroup2.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_Record,
            this.DD_Dataset});
            this.radRibbonBarButtonGroup2.Name = "radRibbonBarButtonGroup2";
            this.radRibbonBarButtonGroup2.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.radRibbonBarButtonGroup2.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup2.ShowBackColor = false;
            this.radRibbonBarButtonGroup2.ShowBorder = false;
            resources.ApplyResources(this.radRibbonBarButtonGroup2, "radRibbonBarButtonGroup2");
            // 
            // BE_Record
            // 
            this.BE_Record.CanFocus = true;
            this.BE_Record.Class = "RibbonBarButtonElement";
            this.BE_Record.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.media_stop_red;
            this.BE_Record.Name = "BE_Record";
            this.BE_Record.Tag = "record";
            resources.ApplyResources(this.BE_Record, "BE_Record");
            this.BE_Record.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BE_Record.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // DD_Dataset
            // 
            this.DD_Dataset.ArrowButtonMinSize = new System.Drawing.Size(12, 12);
            this.DD_Dataset.DropDownDirection = Telerik.WinControls.UI.RadDirection.Down;
            this.DD_Dataset.ExpandArrowButton = false;
            this.DD_Dataset.HasTwoColumnDropDown = false;
            this.DD_Dataset.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.CbItem_Support,
            this.CbItem_Development,
            this.CbItem_FieldTest,
            this.CbItem_Production,
            this.CbItem_ClimateTesting});
            this.DD_Dataset.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.DD_Dataset.Name = "DD_Dataset";
            this.DD_Dataset.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            resources.ApplyResources(this.DD_Dataset, "DD_Dataset");
            this.DD_Dataset.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // CbItem_Support
            // 
            this.CbItem_Support.Name = "CbItem_Support";
            this.CbItem_Support.Tag = "supportDataSet";
            resources.ApplyResources(this.CbItem_Support, "CbItem_Support");
            this.CbItem_Support.Click += new System.EventHandler(this.CbItem_Support_Click);
            // 
            // CbItem_Development
            // 
            this.CbItem_Development.Name = "CbItem_Development";
            this.CbItem_Development.Tag = "developmentDataSet";
            resources.ApplyResources(this.CbItem_Development, "CbItem_Development");
            this.CbItem_Development.Click += new System.EventHandler(this.CbItem_Development_Click);
            // 
            // CbItem_FieldTest
            // 
            this.CbItem_FieldTest.Name = "CbItem_FieldTest";
            this.CbItem_FieldTest.Tag = "fieldTestDataSet";
            resources.ApplyResources(this.CbItem_FieldTest, "CbItem_FieldTest");
            this.CbItem_FieldTest.Click += new System.EventHandler(this.CbItem_FieldTest_Click);
            // 
            // CbItem_Production
            // 
            this.CbItem_Production.Name = "CbItem_Production";
            this.CbItem_Production.Tag = "productionDataSet";
            resources.ApplyResources(this.CbItem_Production, "CbItem_Production");
            this.CbItem_Production.Click += new System.EventHandler(this.CbItem_Production_Click);
            // 
            // CbItem_ClimateTesting
            // 
            this.CbItem_ClimateTesting.Name = "CbItem_ClimateTesting";
            this.CbItem_ClimateTesting.Tag = "climateTestingDataSet";
            resources.ApplyResources(this.CbItem_ClimateTesting, "CbItem_ClimateTesting");
            this.CbItem_ClimateTesting.Click += new System.EventHandler(this.CbItem_ClimateTesting_Click);
            // 
            // radRibbonBarChunk1
            // 
            this.radRibbonBarChunk1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_BinToDat,
            this.BE_Installation});
            this.radRibbonBarChunk1.Name = "radRibbonBarChunk1";
            this.radRibbonBarChunk1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.radRibbonBarChunk1, "radRibbonBarChunk1");
            // 
            // BE_BinToDat
            // 
            this.BE_BinToDat.CanFocus = true;
            this.BE_BinToDat.Class = "RibbonBarButtonElement";
            this.BE_BinToDat.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.BinToDat;
            this.BE_BinToDat.Name = "BE_BinToDat";
            this.BE_BinToDat.Tag = "binconverter";
            resources.ApplyResources(this.BE_BinToDat, "BE_BinToDat");
            this.BE_BinToDat.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_BinToDat.Click += new System.EventHandler(this.BE_ToolsButton_Click);
            // 
            // BE_Installation
            // 
            this.BE_Installation.CanFocus = true;
            this.BE_Installation.Class = "RibbonBarButtonElement";
            this.BE_Installation.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.certificate_edit;
            this.BE_Installation.Name = "BE_Installation";
            this.BE_Installation.Tag = "inverterinstallation";
            resources.ApplyResources(this.BE_Installation, "BE_Installation");
            this.BE_Installation.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Installation.Click += new System.EventHandler(this.BE_ToolsButton_Click);
            // 
            // TI_Home
            // 
            this.TI_Home.CanFocus = true;
            this.TI_Home.Class = "TabItem";
            this.TI_Home.ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.TI_Home.ContentPanel.CausesValidation = true;
            this.TI_Home.IsSelected = true;
            this.TI_Home.Name = "TI_Home";
            resources.ApplyResources(this.TI_Home, "TI_Home");
            this.TI_Home.Click += new System.EventHandler(this.TI_Home_Click);
            // 
            // RBC_Inverter_UpdateInverter
            // 
            this.RBC_Inverter_UpdateInverter.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_Inverter_SendActual,
            this.BE_Inverter_SendAll,
            this.BE_Inverter_SaveToEeprom});
            this.RBC_Inverter_UpdateInverter.Name = "RBC_Inverter_UpdateInverter";
            this.RBC_Inverter_UpdateInverter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.RBC_Inverter_UpdateInverter, "RBC_Inverter_UpdateInverter");
            // 
            // BE_Inverter_SendActual
            // 
            this.BE_Inverter_SendActual.CanFocus = true;
            this.BE_Inverter_SendActual.Class = "RibbonBarButtonElement";
            this.BE_Inverter_SendActual.Enabled = false;
            this.BE_Inverter_SendActual.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.gears_preferences;
            this.BE_Inverter_SendActual.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Inverter_SendActual.Name = "BE_Inverter_SendActual";
            this.BE_Inverter_SendActual.Tag = "storeview";
            resources.ApplyResources(this.BE_Inverter_SendActual, "BE_Inverter_SendActual");
            this.BE_Inverter_SendActual.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Inverter_SendActual.Click += new System.EventHandler(this.BE_InverterButtons_Click);
            // 
            // BE_Inverter_SendAll
            // 
            this.BE_Inverter_SendAll.CanFocus = true;
            this.BE_Inverter_SendAll.Class = "RibbonBarButtonElement";
            resources.ApplyResources(this.BE_Inverter_SendAll, "BE_Inverter_SendAll");
            this.BE_Inverter_SendAll.Enabled = false;
            this.BE_Inverter_SendAll.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.gears_preferences_small;
            this.BE_Inverter_SendAll.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Inverter_SendAll.Name = "BE_Inverter_SendAll";
            this.BE_Inverter_SendAll.Tag = "storeallviews";
            this.BE_Inverter_SendAll.Click += new System.EventHandler(this.BE_InverterButtons_Click);
            // 
            // BE_Inverter_SaveToEeprom
            // 
            this.BE_Inverter_SaveToEeprom.CanFocus = true;
            this.BE_Inverter_SaveToEeprom.Class = "RibbonBarButtonElement";
            this.BE_Inverter_SaveToEeprom.Enabled = false;
            this.BE_Inverter_SaveToEeprom.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.save_to_eeprom;
            this.BE_Inverter_SaveToEeprom.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Inverter_SaveToEeprom.Name = "BE_Inverter_SaveToEeprom";
            this.BE_Inverter_SaveToEeprom.Tag = "save_to_eeprom";
            resources.ApplyResources(this.BE_Inverter_SaveToEeprom, "BE_Inverter_SaveToEeprom");
            this.BE_Inverter_SaveToEeprom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Inverter_SaveToEeprom.Click += new System.EventHandler(this.BE_InverterButtons_Click);
            // 
            // RBC_Inverter_UpdateView
            // 
            this.RBC_Inverter_UpdateView.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_Inverter_Refresh,
            this.BE_Inverter_RefreshAutomatic,
            this.RE_Inverter_Undo});
            this.RBC_Inverter_UpdateView.Name = "RBC_Inverter_UpdateView";
            this.RBC_Inverter_UpdateView.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.RBC_Inverter_UpdateView, "RBC_Inverter_UpdateView");
            // 
            // BE_Inverter_Refresh
            // 
            this.BE_Inverter_Refresh.CanFocus = true;
            this.BE_Inverter_Refresh.Class = "RibbonBarButtonElement";
            this.BE_Inverter_Refresh.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.refresh;
            this.BE_Inverter_Refresh.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Inverter_Refresh.Name = "BE_Inverter_Refresh";
            this.BE_Inverter_Refresh.Tag = "refreshview";
            resources.ApplyResources(this.BE_Inverter_Refresh, "BE_Inverter_Refresh");
            this.BE_Inverter_Refresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Inverter_Refresh.Click += new System.EventHandler(this.BE_InverterButtons_Click);
            // 
            // BE_Inverter_RefreshAutomatic
            // 
            this.BE_Inverter_RefreshAutomatic.CanFocus = true;
            this.BE_Inverter_RefreshAutomatic.Class = "RibbonBarButtonElement";
            this.BE_Inverter_RefreshAutomatic.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.clock_refresh;
            this.BE_Inverter_RefreshAutomatic.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Inverter_RefreshAutomatic.Name = "BE_Inverter_RefreshAutomatic";
            this.BE_Inverter_RefreshAutomatic.Tag = "autorefresh_on";
            resources.ApplyResources(this.BE_Inverter_RefreshAutomatic, "BE_Inverter_RefreshAutomatic");
            this.BE_Inverter_RefreshAutomatic.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Inverter_RefreshAutomatic.Click += new System.EventHandler(this.BE_InverterButtons_Click);
            // 
            // RE_Inverter_Undo
            // 
            this.RE_Inverter_Undo.CanFocus = true;
            this.RE_Inverter_Undo.Class = "RibbonBarButtonElement";
            this.RE_Inverter_Undo.Enabled = false;
            this.RE_Inverter_Undo.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.undo;
            this.RE_Inverter_Undo.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.RE_Inverter_Undo.Name = "RE_Inverter_Undo";
            this.RE_Inverter_Undo.Tag = "undo";
            resources.ApplyResources(this.RE_Inverter_Undo, "RE_Inverter_Undo");
            this.RE_Inverter_Undo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.RE_Inverter_Undo.Click += new System.EventHandler(this.BE_InverterButtons_Click);
            // 
            // RBC_ManageSettings
            // 
            this.RBC_ManageSettings.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.BE_SaveSettings,
            this.BE_LoadSettings});
            this.RBC_ManageSettings.Name = "RBC_ManageSettings";
            this.RBC_ManageSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.RBC_ManageSettings, "RBC_ManageSettings");
            // 
            // BE_SaveSettings
            // 
            this.BE_SaveSettings.CanFocus = true;
            this.BE_SaveSettings.Class = "RibbonBarButtonElement";
            this.BE_SaveSettings.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.disk_blue_window;
            this.BE_SaveSettings.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_SaveSettings.Name = "BE_SaveSettings";
            this.BE_SaveSettings.Tag = "save_settings";
            resources.ApplyResources(this.BE_SaveSettings, "BE_SaveSettings");
            this.BE_SaveSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_SaveSettings.Click += new System.EventHandler(this.BE_InverterButtons_Click);
            // 
            // BE_LoadSettings
            // 
            this.BE_LoadSettings.CanFocus = true;
            this.BE_LoadSettings.Class = "RibbonBarButtonElement";
            this.BE_LoadSettings.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.load_settings;
            this.BE_LoadSettings.Name = "BE_LoadSettings";
            this.BE_LoadSettings.Tag = "load_settings";
            resources.ApplyResources(this.BE_LoadSettings, "BE_LoadSettings");
            this.BE_LoadSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_LoadSettings.Click += new System.EventHandler(this.BE_InverterButtons_Click);
            // 
            // TI_Inverter
            // 
            this.TI_Inverter.CanFocus = true;
            this.TI_Inverter.Class = "TabItem";
            this.TI_Inverter.ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.TI_Inverter.ContentPanel.CausesValidation = true;
            this.TI_Inverter.Name = "TI_Inverter";
            resources.ApplyResources(this.TI_Inverter, "TI_Inverter");
            this.TI_Inverter.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // IL_Tree
            // 
            this.IL_Tree.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("IL_Tree.ImageStream"));
            this.IL_Tree.TransparentColor = System.Drawing.Color.Transparent;
            this.IL_Tree.Images.SetKeyName(0, "media_stop.png");
            this.IL_Tree.Images.SetKeyName(1, "media_stop_red.png");
            this.IL_Tree.Images.SetKeyName(2, "media_play.png");
            this.IL_Tree.Images.SetKeyName(3, "media_play_green.png");
            this.IL_Tree.Images.SetKeyName(4, "warning.png");
            this.IL_Tree.Images.SetKeyName(5, "disk_blue.png");
            // 
            // TM_AutoRefresh
            // 
            this.TM_AutoRefresh.Interval = 1000;
            this.TM_AutoRefresh.Tick += new System.EventHandler(this.TM_AutoRefresh_Tick);
            // 
            // RB_Main
            // 
            this.RB_Main.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(254)))));
            // 
            // radRibbonBarCommandTab1
            // 
            radRibbonBarCommandTab1.ContextualTabGroup = this.TB_Inverter;
            radRibbonBarCommandTab1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.RBC_Home_Configuration,
            this.RBC_Home_Selection,
            this.RBC_Home_Settings,
            this.RBC_Home_Monitoring,
            this.radRibbonBarChunk1});
            radRibbonBarCommandTab1.Tab = this.TI_Home;
            // 
            // radRibbonBarCommandTab2
            // 
            radRibbonBarCommandTab2.ContextualTabGroup = this.TB_Inverter;
            radRibbonBarCommandTab2.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.RBC_Inverter_UpdateInverter,
            this.RBC_Inverter_UpdateView,
            this.RBC_ManageSettings});
            radRibbonBarCommandTab2.Tab = this.TI_Inverter;
            this.RB_Main.CommandTabs.AddRange(new Telerik.WinControls.UI.RadRibbonBarCommandTab[] {
            radRibbonBarCommandTab1,
            radRibbonBarCommandTab2});
            this.RB_Main.ContextualTabGroups.AddRange(new Telerik.WinControls.RadItem[] {
            this.TB_Inverter});
            resources.ApplyResources(this.RB_Main, "RB_Main");
            this.RB_Main.EnableKeyMap = true;
            this.RB_Main.ExitButton.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("RB_Main.ExitButton.Alignment")));
            this.RB_Main.ExitButton.ButtonElement.Class = "RadMenuButtonElement";
            this.RB_Main.ExitButton.ButtonElement.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RB_Main.ExitButton.CanFocus = true;
            this.RB_Main.ExitButton.Margin = new System.Windows.Forms.Padding(3);
            this.RB_Main.ExitButton.Padding = new System.Windows.Forms.Padding(3);
            this.RB_Main.ExitButton.Text = resources.GetString("RB_Main.ExitButton.Text");
            this.RB_Main.ExitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RB_Main.ExitButton.ZIndex = 2;
            this.RB_Main.Name = "RB_Main";
            this.RB_Main.OptionsButton.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("RB_Main.OptionsButton.Alignment")));
            this.RB_Main.OptionsButton.AutoSize = false;
            this.RB_Main.OptionsButton.Bounds = new System.Drawing.Rectangle(0, 0, 53, 24);
            this.RB_Main.OptionsButton.ButtonElement.Class = "RadMenuButtonElement";
            this.RB_Main.OptionsButton.ButtonElement.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RB_Main.OptionsButton.CanFocus = true;
            this.RB_Main.OptionsButton.Margin = new System.Windows.Forms.Padding(3);
            this.RB_Main.OptionsButton.Padding = new System.Windows.Forms.Padding(3);
            this.RB_Main.OptionsButton.Text = resources.GetString("RB_Main.OptionsButton.Text");
            this.RB_Main.OptionsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RB_Main.OptionsButton.ZIndex = 2;
            this.RB_Main.QuickAccessToolbarBelowRibbon = false;
            this.RB_Main.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
            this.RB_Main.StartMenuBottomStrip.AddRange(new Telerik.WinControls.RadItem[] {
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton,
            this.RB_Main.ExitButton,
            this.RB_Main.OptionsButton});
            ((Telerik.WinControls.UI.RadRibbonBarElement)(this.RB_Main.GetChildAt(0))).Text = resources.GetString("resource.Text");
            // 
            // OFD_OpenConfiguration
            // 
            resources.ApplyResources(this.OFD_OpenConfiguration, "OFD_OpenConfiguration");
            // 
            // SFD_SaveConfiguration
            // 
            this.SFD_SaveConfiguration.DefaultExt = "xml";
            // 
            // radButtonElement3
            // 
            this.radButtonElement3.CanFocus = true;
            this.radButtonElement3.Class = "RibbonBarButtonElement";
            this.radButtonElement3.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.preferences1;
            this.radButtonElement3.Name = "radButtonElement3";
            this.radButtonElement3.Tag = "country_setup";
            resources.ApplyResources(this.radButtonElement3, "radButtonElement3");
            this.radButtonElement3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // radButtonElement4
            // 
            this.radButtonElement4.CanFocus = true;
            this.radButtonElement4.Class = "ButtonElement";
            this.radButtonElement4.Name = "radButtonElement4";
            this.radButtonElement4.ShowBorder = false;
            resources.ApplyResources(this.radButtonElement4, "radButtonElement4");
            // 
            // radButtonElement5
            // 
            this.radButtonElement5.CanFocus = true;
            this.radButtonElement5.Class = "RibbonBarButtonElement";
            this.radButtonElement5.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.preferences1;
            this.radButtonElement5.Name = "radButtonElement5";
            this.radButtonElement5.Tag = "country_setup";
            resources.ApplyResources(this.radButtonElement5, "radButtonElement5");
            this.radButtonElement5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // SFD_SaveSettings
            // 
            this.SFD_SaveSettings.DefaultExt = "xml";
            // 
            // MI_1
            // 
            this.MI_1.Name = "MI_1";
            resources.ApplyResources(this.MI_1, "MI_1");
            // 
            // MI_2
            // 
            this.MI_2.Name = "MI_2";
            resources.ApplyResources(this.MI_2, "MI_2");
            // 
            // MI_3
            // 
            this.MI_3.Name = "MI_3";
            resources.ApplyResources(this.MI_3, "MI_3");
            // 
            // TT
            // 
            this.TT.AutomaticDelay = 100;
            this.TT.AutoPopDelay = 10000;
            this.TT.InitialDelay = 100;
            this.TT.IsBalloon = true;
            this.TT.ReshowDelay = 20;
            this.TT.ShowAlways = true;
            this.TT.StripAmpersands = true;
            this.TT.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            this.TT.ToolTipTitle = "Warning";
            // 
            // CMS_Inverters
            // 
            this.CMS_Inverters.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.infoToolStripMenuItem});
            this.CMS_Inverters.Name = "CMS_Inverters";
            resources.ApplyResources(this.CMS_Inverters, "CMS_Inverters");
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            resources.ApplyResources(this.infoToolStripMenuItem, "infoToolStripMenuItem");
            this.infoToolStripMenuItem.Click += new System.EventHandler(this.InfoToolStripMenuItemClick);
            // 
            // RBC_Home_Operations
            // 
            this.RBC_Home_Operations.Margin = new System.Windows.Forms.Padding(0);
            this.RBC_Home_Operations.MaxSize = new System.Drawing.Size(0, 0);
            this.RBC_Home_Operations.MinSize = new System.Drawing.Size(0, 0);
            this.RBC_Home_Operations.Name = "RBC_Home_Operations";
            this.RBC_Home_Operations.Orientation = System.Windows.Forms.Orientation.Horizontal;
            resources.ApplyResources(this.RBC_Home_Operations, "RBC_Home_Operations");
            // 
            // BE_Operation_Batch
            // 
            this.BE_Operation_Batch.CanFocus = true;
            this.BE_Operation_Batch.Class = "RibbonBarButtonElement";
            this.BE_Operation_Batch.Image = global::DRANOVIK.DS3.Windows.Client.Properties.Resources.press;
            this.BE_Operation_Batch.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.BE_Operation_Batch.Name = "BE_Operation_Batch";
            this.BE_Operation_Batch.Tag = "batch";
            resources.ApplyResources(this.BE_Operation_Batch, "BE_Operation_Batch");
            this.BE_Operation_Batch.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BE_Operation_Batch.Click += new System.EventHandler(this.BE_HomeButtons_Click);
            // 
            // rootRadElement1
            // 
            this.rootRadElement1.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
            this.rootRadElement1.Name = "object_86721512_3dbc_4acd_8b25_0552607001b4";
            this.rootRadElement1.StretchHorizontally = true;
            this.rootRadElement1.StretchVertically = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.DM);
            this.Controls.Add(this.RB_Main);
            this.DataBindings.Add(new System.Windows.Forms.Binding("StartPosition", global::DRANOVIK.DS3.Windows.Client.Properties.Settings.Default, "MainForm_StartPosition", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DataBindings.Add(new System.Windows.Forms.Binding("WindowState", global::DRANOVIK.DS3.Windows.Client.Properties.Settings.Default, "MainForm_WindowState", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DoubleBuffered = true;
            this.Name = "MainForm";
            this.StartPosition = global::DRANOVIK.DS3.Windows.Client.Properties.Settings.Default.MainForm_StartPosition;
            this.WindowState = global::DRANOVIK.DS3.Windows.Client.Properties.Settings.Default.MainForm_WindowState;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.DM.PrimarySiteComponent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DM)).EndInit();
            this.DM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DP_Inverters)).EndInit();
            this.DP_Inverters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TV_Inverters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RB_Main)).EndInit();
            this.CMS_Inverters.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.UI.RadRibbonBarButtonGroup BG_ConfigurationGroup;
        private Telerik.WinControls.UI.RadButtonElement BE_SaveConfiguration;
        private Telerik.WinControls.UI.RadButtonElement BE_RemoveConfiguration;
        private Telerik.WinControls.UI.RadButtonElement BE_Record;
        private Telerik.WinControls.UI.RadButtonElement BE_LoadConfiguration;
        private Telerik.WinControls.UI.RadButtonElement BE_HomeNew_SearchInverter;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup3;
        private Telerik.WinControls.UI.RadButtonElement BE_HomeNew_NewGroup;
        private Telerik.WinControls.UI.RadButtonElement radButtonElement1;
        private Telerik.WinControls.UI.RadRibbonBarChunk RBC_Home_Selection;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_SelectionShow;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_Selection_SyncClock;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_Selection_ErrorLogs;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_Selection_SelfTest;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_Selection_Snapshot;
        private Telerik.WinControls.UI.RadRibbonBarChunk RBC_Home_Settings;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup BG_Home_Settings_1;
        private Telerik.WinControls.UI.RadButtonElement BE_Language_German;
        private Telerik.WinControls.UI.RadButtonElement BE_Language_English;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup BG_Home_Settings_2;
        private Telerik.WinControls.UI.RadButtonElement BE_CheckForUpdates;
        private Telerik.WinControls.UI.RadButtonElement BE_About;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup BG_Home_Settings_3;
        private Telerik.WinControls.UI.TabItem TI_Home;
        private Telerik.WinControls.UI.RadRibbonBarChunk RBC_Inverter_UpdateInverter;
        private Telerik.WinControls.UI.RadButtonElement BE_Inverter_SendActual;
        private Telerik.WinControls.UI.RadButtonElement BE_Inverter_SendAll;
        private Telerik.WinControls.UI.RadButtonElement BE_Inverter_SaveToEeprom;
        private Telerik.WinControls.UI.RadRibbonBarChunk RBC_Inverter_UpdateView;
        private Telerik.WinControls.UI.RadButtonElement BE_Inverter_Refresh;
        private Telerik.WinControls.UI.RadButtonElement BE_Inverter_RefreshAutomatic;
        private Telerik.WinControls.UI.RadRibbonBarChunk RBC_ManageSettings;
        private Telerik.WinControls.UI.RadButtonElement BE_SaveSettings;
        private Telerik.WinControls.UI.RadButtonElement BE_LoadSettings;
        private Telerik.WinControls.UI.TabItem TI_Inverter;
        private System.Windows.Forms.ImageList IL_Tree;
        private Telerik.WinControls.UI.ContextualTabGroup TB_Inverter;
        /// <summary>
        /// The open and save dialogs for configurations and settings are separate fields, so each keeps
        /// its own last folder and filter.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog OFD_OpenConfiguration;
        private System.Windows.Forms.SaveFileDialog SFD_SaveConfiguration;
        internal Telerik.WinControls.Docking.DockingManager DM;
        internal Telerik.WinControls.Docking.DockPanel DP_Inverters;
        private Telerik.WinControls.UI.RadButtonElement RE_Inverter_Undo;
        private Telerik.WinControls.UI.RadButtonElement radButtonElement3;
        private Telerik.WinControls.UI.RadButtonElement radButtonElement4;
        private Telerik.WinControls.UI.RadButtonElement radButtonElement5;
        private System.Windows.Forms.SaveFileDialog SFD_SaveSettings;
        private System.Windows.Forms.OpenFileDialog OFD_LoadSettings;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so its handler may touch controls directly but
        /// blocks the UI while it runs.
        /// </summary>
        private System.Windows.Forms.Timer TM_AutoRefresh;
        private Telerik.WinControls.UI.RadMenuItem MI_1;
        private Telerik.WinControls.UI.RadMenuItem MI_2;
        private Telerik.WinControls.UI.RadMenuItem MI_3;
        private System.Windows.Forms.ToolTip TT;
        private System.Windows.Forms.ContextMenuStrip CMS_Inverters;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private Telerik.WinControls.UI.RadRibbonBarChunk RBC_Home_Configuration;
        private Telerik.WinControls.UI.RadRibbonBarChunk RBC_Home_Monitoring;
        private Telerik.WinControls.UI.RadRibbonBarChunk radRibbonBarChunk1;
        private Telerik.WinControls.UI.RadButtonElement BE_BinToDat;
        private Telerik.WinControls.UI.RadButtonElement BE_Installation;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_Selection_GridSelection;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_Selection_BackToProductionMode;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_Selection_Downgrade;
        private Telerik.WinControls.UI.RadMenuSeparatorItem MSI_Options;
        private Telerik.WinControls.UI.RadMenuItem MI_LoggingExplore;
        private Telerik.WinControls.UI.RadMenuItem MI_LoggingDeleteAll;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_SelectionFirmwareUpdate;
        private Telerik.WinControls.UI.RadButtonElement radButtonElement2;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup BG_Home_Registration_2;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_SelectionEdit;
        private Telerik.WinControls.UI.RadButtonElement BE_Home_SelectionDelete;
        private Telerik.WinControls.UI.RadButtonElement BE_SolarSenosr;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup1;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup2;
        private Telerik.WinControls.UI.RadDropDownButtonElement DD_Dataset;
        private Telerik.WinControls.UI.RadMenuItem CbItem_Support;
        private Telerik.WinControls.UI.RadMenuItem CbItem_Development;
        private Telerik.WinControls.UI.RadMenuItem CbItem_FieldTest;
        private Telerik.WinControls.UI.RadMenuItem CbItem_Production;
        private Telerik.WinControls.UI.RadSplitButtonElement SBE_Logging;
        private Telerik.WinControls.UI.RadMenuItem CbItem_ClimateTesting;
        private Telerik.WinControls.RootRadElement rootRadElement1;
    }
}
