/*
 * Starts, restarts and stops per-inverter data recording from the main form, and also takes and
 * saves one-off inverter snapshots and opens the converter and installation dialogs. Recording
 * finds or creates a DatFileRecorder in the shared recordersCollection, using the shared
 * settingsToBeRecorded selection. When the inverter's stored configuration describes an irradiance
 * sensor, it also builds, connects and attaches a separate sensor registration. The sensor is
 * always the last entry in the recorder's Inverters list, so a restart can find it by position.
 * The ribbon bar is refreshed after every recording request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.MeasurementRecorders;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Utilities;
using DRANOVIK.DS3.Windows.Client.Properties;
using Telerik.WinControls.UI;

namespace DRANOVIK.DS3.Windows.Client
{
    public partial class MainForm : ShapedForm, ICommandableControl
    {
        
        
        /// <summary>
        /// Starts or stops recording for one inverter, or restarts a stopped one; stoppRecording
        /// selects stop (true) or start (false). A matching call that has nothing to do leaves
        /// things as they are, such as a stop on a stopped recorder or a start on a running one.
        /// With no data selection, it only shows a prompt and refreshes the ribbon.
        /// </summary>
        private void RecordSingleInverter(IInverterRegistration selectedInverterRegistration, 
            bool stoppRecording)
        {
            if (!String.IsNullOrEmpty(settingsToBeRecorded))
            {

                // Empty-string defaults let the check below treat a missing key the same as a
                // blank value.
                string sInterface = selectedInverterRegistration.Configuration.Get<string>("SInterface", "");
                string sPort = selectedInverterRegistration.Configuration.Get<string>("SPort", "");
                string sADAddress = selectedInverterRegistration.Configuration.Get<string>("SAddress", "");
                string sADType = selectedInverterRegistration.Configuration.Get<string>("sADType", "");
                string sAD = selectedInverterRegistration.Configuration.Get<string>("SAD", "");
                string sMaxIrradiance = selectedInverterRegistration.Configuration.Get<string>("SMaxIrradiance", "");

                InverterRegistration solarSensorRegistration = null;
                DialogResult pyranometersDialogResult = DialogResult.Yes;

                // A sensor is built only when all five connection values are present;
                // SMaxIrradiance may be empty and is passed through as-is.
                if (sInterface != ""
                     && sPort != ""
                     && sADType != ""
                     && sADAddress != ""
                     && sAD != "")
                {
                    
                    // Convert.ToInt16 throws on a non-numeric or out-of-range address, such as
                    // "40000", before anything is connected.
                    solarSensorRegistration = new InverterRegistration
                    {
                        Title = "SolarSensor",
                        Identification = new InverterIdentification
                        {
                            Address = Convert.ToInt16(sADAddress),
                            PartNumber = "SolarSensor",
                            Description = sAD,
                            AcFirmwareRevision = new Version(0, 0, 0, 0),
                            ID = sADType
                        },
                        Configuration = new ConfigurationValueCollection
                        {
                            {"SPort", sPort},
                            {"SADType", sADType},
                            {"SAddress", sADAddress},
                            {"SAD", sAD},
                            {"SMaxIrradiance", sMaxIrradiance}
                        },
                        InterfaceID = sInterface,
                        PortID = sPort,
                    };

                    // The sensor link always uses 9600 baud, whatever the inverter's own port
                    // settings are.
                    solarSensorRegistration.Configuration.Add("RS232_BaudRate", "9600");

                    IInverterManager inverterManager = Context.Get<IInverterManager>();
                    inverterManager.InitializeInverterRegistration(solarSensorRegistration);
                    // The sensor is connected here; when no recorder takes it, it is disconnected
                    // again below.
                    solarSensorRegistration.Connect();

                }





                // Finds the recorder, if any, whose Inverters list contains this inverter object;
                // both loops stop at the first match.
                DatFileRecorder correspondingDatFileRecorder = null;

                foreach (var recorder in recordersCollection)
                {
                    foreach (var inverter in recorder.Inverters)
                    {
                        if (inverter == selectedInverterRegistration.Inverter)
                        {
                            correspondingDatFileRecorder = recorder;
                            break;
                        }
                    }
                    if (correspondingDatFileRecorder != null)
                        break;
                }

                // With no existing recorder, a stop request does nothing, while a start request
                // builds a new recorder.
                if (correspondingDatFileRecorder == null)
                {
                    if (!stoppRecording)
                    {
                        correspondingDatFileRecorder = new DatFileRecorder
                        {
                            Settings = settingsToBeRecorded
                        };

                        correspondingDatFileRecorder.Inverters.Add(selectedInverterRegistration.Inverter);
                        // Port and protocol must be set on the inverter before Connect; the
                        // protocol is chosen for the port's interface.
                        IPort port = Context.Get<IInterfaceManager>()
                           .FindPort(selectedInverterRegistration.InterfaceID,
                                     selectedInverterRegistration.PortID);

                        IProtocol protocol = Context.Get<IProtocolManager>()
                           .FindBestProtocol(port.Interface, selectedInverterRegistration.Inverter);

                        selectedInverterRegistration.Inverter.Initialize(port);
                        selectedInverterRegistration.Inverter.Initialize(protocol);
                        selectedInverterRegistration.Connect();

                        if (solarSensorRegistration != null)
                        {
                            // Added after the inverter, so the sensor ends up as the last list
                            // entry, which the restart branch relies on.
                            correspondingDatFileRecorder.Inverters.Add(solarSensorRegistration.Inverter);

                        }

                        // Interval is set to 1 here; its unit is defined by DatFileRecorder.
                        correspondingDatFileRecorder.Interval = 1;

                        if (solarSensorRegistration == null)
                        {
                            // Without a sensor, the user must confirm recording anyway; answering
                            // No means the recorder is neither started nor kept in
                            // recordersCollection.
                            pyranometersDialogResult = MessageBox.Show(Resources.Main_MB_MissingIrradiationSensor_Message, Resources.Main_MB_MissingIrradiationSensor_Header, MessageBoxButtons.YesNo);
                        }

                        if (pyranometersDialogResult == System.Windows.Forms.DialogResult.Yes)
                        {
                            correspondingDatFileRecorder.StartRecording();
                            // Only recorders that were started are stored, so a later call finds
                            // this one again to stop or restart it.
                            recordersCollection.Add(correspondingDatFileRecorder);
                        }
                    }
                }
                else if (correspondingDatFileRecorder.IsRecording && stoppRecording != false)
                {
                    // Stopping keeps the recorder and its inverters in the collection, so a later
                    // start takes the restart branch below.
                    correspondingDatFileRecorder.StopRecording();
                }
                else if (!correspondingDatFileRecorder.IsRecording && !stoppRecording)
                {
                    // Checks the last entry by its PartNumber marker to tell an attached sensor
                    // apart from the inverter itself.
                    if ((correspondingDatFileRecorder.Inverters[correspondingDatFileRecorder.Inverters.Count - 1].Identification.PartNumber) == "SolarSensor")
                    {
                        // The old sensor is disconnected and dropped before a restart so the
                        // freshly connected one, if any, replaces it. With no sensor now, recording
                        // continues with the inverter alone once the user confirms.
                        correspondingDatFileRecorder.Inverters[correspondingDatFileRecorder.Inverters.Count - 1].Disconnect();
                        correspondingDatFileRecorder.Inverters.RemoveAt(correspondingDatFileRecorder.Inverters.Count - 1);
                        // The fresh sensor is re-attached only when an old sensor entry was
                        // replaced; otherwise it is not in the list, and the check at the end
                        // disconnects it.
                        if (solarSensorRegistration != null)
                        {
                            correspondingDatFileRecorder.Inverters.Add(solarSensorRegistration.Inverter);

                        }
                    }
                    if (solarSensorRegistration == null)
                    {
                        pyranometersDialogResult = MessageBox.Show(Resources.Main_MB_MissingIrradiationSensor_Message, Resources.Main_MB_MissingIrradiationSensor_Header, MessageBoxButtons.YesNo);
                        if (pyranometersDialogResult == System.Windows.Forms.DialogResult.Yes)
                        {
                            // Settings are reapplied, so a restart records the current data
                            // selection rather than the one in force when the recorder was
                            // created.
                            correspondingDatFileRecorder.Settings = settingsToBeRecorded;
                            correspondingDatFileRecorder.StartRecording();
                            
                        }
                    }
                    else
                    {
                       
                        correspondingDatFileRecorder.Settings = settingsToBeRecorded;
                        correspondingDatFileRecorder.StartRecording();
                       
                    }



                }

                // Disconnects a sensor that no recorder took, for example when a start was
                // declined or the request was a stop.
                if (solarSensorRegistration != null && (correspondingDatFileRecorder == null || !correspondingDatFileRecorder.Inverters.Contains(solarSensorRegistration.Inverter)))
                    solarSensorRegistration.Disconnect();
            }
            else
            {
                MessageBox.Show("Please Select Data to be recorded");
            }

            // Runs on every path, including the empty-selection prompt, so the ribbon reflects the
            // current recording state.
            UpdateRibbonBar();
        }


        private void TakeSnapshot()
        {
            // Connects the currently selected inverter and snapshots it; the registration is
            // initialized again before a Snapshot is built on its inverter.
            var inverterRegistration = (ConnectSelected());

            var inverterManager = Context.Get<IInverterManager>();
            inverterManager.InitializeInverterRegistration(inverterRegistration);
            var snapshot = new Core.Snapshot.Snapshot(inverterRegistration.Inverter)
                {
                    Settings = "Snapshot"

                };

            // TakeSnapshot reports success as a bool; on failure no file dialog appears, only a
            // message box.
            var takeSnapShot = snapshot.TakeSnapshot();
            if (takeSnapShot == true)
            {
                var hao = snapshot.RecordingDate;
                // Quoted literal separators give year-month-day and hour-minute-second joined by
                // hyphens, because colons cannot appear in Windows file names.
                string formattedDate = hao.ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss");
                // Suggested name is the part number, a space, then the timestamp, with a .csv
                // extension.
                string path = inverterRegistration.Inverter.Identification.PartNumber + " " + formattedDate + ".csv";

                // SpecialFolder.Personal is the user's Documents folder, and snapshots go in a
                // subfolder of it.
                string mydocs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                string fullPath = System.IO.Path.Combine(mydocs, "SOLIVIA Snapshots");
                // The folder is created first so the save dialog can open in it the first time.
                if (!System.IO.Directory.Exists(fullPath))
                {
                    System.IO.Directory.CreateDirectory(fullPath);
                }

                using (var dialog = new SaveFileDialog()
                {
                    FileName = path,
                    DefaultExt = "csv",
                    InitialDirectory = fullPath
                })
                {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {

                    // The user may have changed the name or folder, so the dialog's final FileName
                    // is used for writing.
                    path = dialog.FileName;
                    snapshot.CreateCsvFile(path);
                }
                }
            }
            else
            {
                MessageBox.Show(Resources.MB_NoSnapshotBody, Resources.MB_NoSnapshotHeader);
            }
        }



        private void ConvertBinToDat()
        {
            // Opens the converter modally and disposes it once it closes.
            using (var binToDatConverterForm = new BinToDatConverterForm())
            {
                binToDatConverterForm.ShowDialog();
            }
        }

        private void InverterInstalltionAssistant()
        {
            // Runs the installation assistant modally; the using block disposes it after the
            // dialog closes.
            using (var inverterInstallationAssistant = new InverterInstallationAssistant())
            {
                inverterInstallationAssistant.ShowDialog();
            }
        }


        /// <summary>
        /// Kinds of tree node the user can have selected, with NotSelected for no selection.
        /// </summary>
        private enum SelectionType
        {
            NotSelected,
            Group,
            Inverter,
            Rack,
            Module,
            Phase,
            BackPlane,
            Actualizing
        }
        /// <summary>
        /// Delegate signatures for calls that pass a tree node with its selection kind, an inverter
        /// group collection, or a ribbon tab.
        /// </summary>
        private delegate void ChangeSelctedIconDelegate(RadTreeNode node, SelectionType type);
        private delegate void SyncRegistrationTreeDelegate(InverterGroupRegistrationCollection groups);
        private delegate void SelectRibbonBarDelegate(Telerik.WinControls.UI.TabItem ribbonBar);
    }
}
