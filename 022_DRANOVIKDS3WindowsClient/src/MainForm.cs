using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Docking;

using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Management.Inverters;
using DRANOVIK.DS3.Utilities;
using DRANOVIK.Windows;

namespace DRANOVIK.DS3.Windows.Client {
  public partial class MainForm : ShapedForm, ICommandableControl {
    /// <summary>
    /// timeBeginPeriod changes the system-wide timer resolution in milliseconds; every call must be
    /// matched by a timeEndPeriod with the same period, or the finer resolution stays in effect and
    /// raises power use.
    /// </summary>
    [DllImport("winmm.dll", EntryPoint = "timeBeginPeriod")]
    internal static extern uint timeBeginPeriod(uint period);

    /// <summary>
    /// Undoes a matching timeBeginPeriod; the period passed must equal the one used to begin.
    /// </summary>
    [DllImport("winmm.dll", EntryPoint = "timeEndPeriod")]
    internal static extern uint timeEndPeriod(uint period);

    /// <summary>
    /// Container for designer-created components that have no visual parent; it is released in
    /// Dispose.
    /// </summary>
    private IContainer components;
    private RadRibbonBar RB_Main;
    private RadButtonElement BE_HomeNew_SearchInverter;
    private TabItem TI_Home;
    private RadButtonElement BE_HomeNew_NewGroup;
    private RadButtonElement BE_Home_SelectionEdit;
    private RadButtonElement BE_Home_SelectionDelete;
    private RadRibbonBarChunk RBC_Home_Settings;
    private RadRibbonBarButtonGroup BG_Home_Registration_2;
    private RadButtonElement BE_Home_SelectionShow;
    private RadRibbonBarButtonGroup BG_Home_Settings_1;
    private RadButtonElement BE_Language_German;
    private RadButtonElement BE_Language_English;
    private RadRibbonBarButtonGroup BG_Home_Settings_2;
    private RadButtonElement BE_About;
    private RadButtonElement BE_CheckForUpdates;
    private ContextualTabGroup TB_Inverter;
    private TabItem TI_Inverter;
    private RadRibbonBarChunk RBC_Inverter_UpdateInverter;
    private ImageList IL_Tree;
    private RadButtonElement BE_Inverter_SendAll;
    private RadRibbonBarChunk RBC_Inverter_UpdateView;
    private RadButtonElement BE_Inverter_Refresh;
    private RadButtonElement BE_Home_SelectionFirmwareUpdate;
    private RadButtonElement BE_Home_Selection_SyncClock;
    private RadButtonElement BE_Inverter_RefreshAutomatic;
    /// <summary>
    /// A Windows Forms timer ticks on the UI thread, so its handler may touch controls directly but
    /// blocks the UI while it runs.
    /// </summary>
    private System.Windows.Forms.Timer TM_AutoRefresh;
    private RadButtonElement BE_Inverter_SaveToEeprom;
    private RadButtonElement RE_Inverter_Undo;
    private ImageList IL_InverterTypes;
    private RadRibbonBarChunk RBC_Home_Configuration;
    private RadButtonElement BE_LoadConfiguration;
    private RadRibbonBarButtonGroup BG_ConfigurationGroup;
    private RadButtonElement BE_SaveConfiguration;
    private RadButtonElement BE_RemoveConfiguration;
    /// <summary>
    /// The open and save dialogs for configurations and settings are separate fields, so each keeps
    /// its own last folder and filter.
    /// </summary>
    private OpenFileDialog OFD_OpenConfiguration;
    private SaveFileDialog SFD_SaveConfiguration;
    private RadButtonElement radButtonElement3;
    private RadButtonElement radButtonElement4;
    private RadButtonElement radButtonElement5;
    private RadButtonElement BE_Home_Selection_GridSelection;
    private RadButtonElement BE_Inverter_SendActual;
    private RadRibbonBarChunk RBC_Home_Selection;
    private RadRibbonBarChunk RBC_ManageSettings;
    private RadButtonElement BE_SaveSettings;
    private RadButtonElement BE_LoadSettings;
    private SaveFileDialog SFD_SaveSettings;
    private OpenFileDialog OFD_LoadSettings;
    private RadButtonElement BE_Home_Selection_SelfTest;
    private RadMenuItem MI_LoggingExplore;
    private RadMenuItem MI_LoggingDeleteAll;
    private RadMenuSeparatorItem MSI_Options;
    private RadMenuItem MI_1;
    private RadMenuItem MI_2;
    private RadMenuItem MI_3;
    private RadButtonElement BE_Home_Selection_Downgrade;
    private ToolTip TT;
    private ContextMenuStrip CMS_Inverters;
    private ToolStripMenuItem infoToolStripMenuItem;
    private RadButtonElement BE_Home_Selection_BackToProductionMode;
    private DockPanel DP_Inverters;
    private RadTreeView TV_Inverters;
    private DockingManager DM;
    private RadSplitButtonElement SBE_Logging;
    private RadButtonElement BE_Home_Selection_ErrorLogs;
    private RadRibbonBarChunk RBC_Home_Monitoring;
    private RadButtonElement BE_SolarSenosr;
    private RadButtonElement BE_Record;
    private RadRibbonBarButtonGroup radRibbonBarButtonGroup1;
    private RadRibbonBarButtonGroup radRibbonBarButtonGroup2;
    private RadRibbonBarButtonGroup BG_Home_Settings_3;
    private RadRibbonBarButtonGroup radRibbonBarButtonGroup3;
    private RadButtonElement radButtonElement1;
    private RadButtonElement BE_Home_Selection_Snapshot;
    private RadDropDownButtonElement DD_Dataset;
    private RadMenuItem CbItem_Support;
    private RadMenuItem CbItem_Development;
    private RadMenuItem CbItem_FieldTest;
    private RadMenuItem CbItem_Production;
    private RadRibbonBarChunk RBC_Home_Operations;
    private RadButtonElement BE_Operation_Batch;
    private RadRibbonBarChunk radRibbonBarChunk1;
    private RadButtonElement BE_BinToDat;
    private RootRadElement object_86721512_3dbc_4acd_8b25_0552607001b4;
    private RadButtonElement BE_Installation;
    private RadMenuItem CbItem_ClimateTesting;

    /// <summary>
    /// Held as ushort, so the value stays within 0 to 65535.
    /// </summary>
    private ushort crc;
    private bool inverterIsAvailable;
    private bool isRecording;
    private string userConfigurationFileName;
    private string settingsToBeRecorded;

    /// <summary>
    /// Only managed components are released, and only when called from Dispose rather than the
    /// finalizer; base.Dispose runs in both cases so the form's own handle is always freed.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        // components stays null until designer code creates it, so the check avoids a null
        // dereference on a form built without any.
        if (components != null) components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
