/*
 * Holds the main window's ribbon, inverter tree and state fields, imports the Windows multimedia
 * timer-resolution calls, and releases its owned components when the form is disposed.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Docking;

using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Utilities;
using DRANOVIK.Windows;

namespace DRANOVIK.DS3.Windows.Client {
  public partial class MainForm : ShapedForm, ICommandableControl {
    /// <summary>
    /// Requests a finer system timer resolution in milliseconds; each call must be paired with a
    /// timeEndPeriod call using the same value.
    /// </summary>
    [DllImport("winmm.dll", EntryPoint = "timeBeginPeriod")]
    internal static extern uint timeBeginPeriod(uint period);

    [DllImport("winmm.dll", EntryPoint = "timeEndPeriod")]
    internal static extern uint timeEndPeriod(uint period);

    private IContainer components;
    private RadRibbonBar RB_Main;
    private ImageList IL_InverterTypes;
    private RadTreeView TV_Inverters;
    private RadRibbonBarChunk RBC_Home_Operations;
    private RadButtonElement BE_Operation_Batch;
    private RootRadElement object_86721512_3dbc_4acd_8b25_0552607001b4;

    private ushort crc;
    private bool inverterIsAvailable;
    private bool isRecording;
    private string userConfigurationFileName;
    private string settingsToBeRecorded;

    /// <summary>
    /// Managed components are released only on an explicit Dispose, not from the finalizer; the
    /// base class is disposed in both cases.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
