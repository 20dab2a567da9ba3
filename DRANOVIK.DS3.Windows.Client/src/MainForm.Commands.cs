/*
 * Implements the MainForm command handlers for inverter registrations: creating, connecting,
 * showing, deleting and grouping them, plus maintenance dialogs, logging settings, automatic
 * refresh and session recording. Most handlers get the IConfigurationManager from Context, load
 * the user configuration, change its InverterGroups, then resync the registration tree and ribbon
 * bar. They set ConfigurationState to Initial, Loaded or Modified depending on whether any groups
 * remain and whether changes are pending. Device commands usually call ConnectSelected first and
 * pass its result to a dialog. ExecuteCommand is the public entry point and routes "showinverter"
 * to InverterShow, while TM_AutoRefresh ticks send "refreshview" to every open document pane.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core;
using DRANOVIK.Windows;
using DRANOVIK.DS3.Core.Inverters;
using System.Diagnostics;
using DRANOVIK.DS3.Core.Common;
using System.Resources;
using System.Threading;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using Telerik.WinControls.Docking;
using DRANOVIK.DS3.Core.Diagnostics;
using System.IO;
using DRANOVIK.DS3.Utilities;

namespace DRANOVIK.DS3.Windows.Client
{
    public partial class MainForm : ShapedForm, ICommandableControl
    {
        #region Connect/Create Inverters
        // Hinzufügen > Manuell
        private void InverterNew()
        {
            UserConfiguration configuration;

            // A configuration still in the Initial state gets a fresh one from
            // NewUserConfiguration, and otherwise the existing one is loaded, so the dialog always
            // edits the configuration manager's current group list.
            if (Context.Get<IConfigurationManager>().ConfigurationState == ConfigurationState.Initial)
            {
                configuration = Context.Get<IConfigurationManager>().NewUserConfiguration();
            }
            else
            {
                configuration = Context.Get<IConfigurationManager>().LoadUserConfiguration();
            }

            var groups = configuration.InverterGroups;
            SearchInverterForm form = new SearchInverterForm();
            // On OK the tree is rebuilt from a newly loaded configuration, every open document is
            // closed, the ribbon is refreshed and the configuration is stored. Closing the
            // documents keeps any pane from showing a registration as it was before the dialog
            // ran.
            if (form.ShowDialog(groups, GetSelectedRegistrationGroup()) == DialogResult.OK)
            {
                SyncRegistrationTree(Context.Get<IConfigurationManager>().LoadUserConfiguration().InverterGroups);
                DM.CloseAllDocuments();
                UpdateRibbonBar();

                Context.Get<IConfigurationManager>().StoreUserConfiguration();              
            }
            else
            {
                // On cancel the state becomes Loaded, including when it was Initial and
                // NewUserConfiguration had just created the configuration.
                Context.Get<IConfigurationManager>().ConfigurationState = ConfigurationState.Loaded;
            }
        }

        /// <summary>
        /// Returns the registration when it has just started a connection or when the inverter is
        /// Busy. Returns null when the registration or its inverter is null, when the inverter is
        /// already Connected or ConnectedWithSetup, or when Connect throws, in which case an error
        /// box is shown first.
        /// </summary>
        private IInverterRegistration InverterConnect(IInverterRegistration registration)
        {
            try
            {
                if (registration != null && registration.Inverter != null)
                {
                    //If disconnected, connect
                    if (registration.Inverter.Status != InverterStatus.Busy && registration.Inverter.Status != InverterStatus.Connected && registration.Inverter.Status != InverterStatus.ConnectedWithSetup)
                    {
                        registration.Connect();
                        return registration;
                    }

                    //If busy, return
                    if (registration.Inverter.Status == InverterStatus.Busy)
                    {
                        return registration;
                    }
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.Main_InverterError_Message, Properties.Resources.Main_InverterError_Caption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            return null;
        }

        private void InverterDisconnect(IInverterRegistration registration)
        {
            if (registration != null && registration.Inverter != null)
            {
                // For a group registration, every child is disconnected unconditionally before the
                // group's own status is checked.
                var igRegistration = registration as IInverterGroupRegistration;
                if (igRegistration != null)
                {
                    igRegistration.Childs.ForEach(a => a.Disconnect());
                }

                // Disconnect is called only when the inverter is not already Disconnected.
                if (registration.Inverter.Status != InverterStatus.Disconnected)
                {
                    registration.Disconnect();
                }
            }
        }

        private void InverterShow(IInverterRegistration registration)
        {
            Cursor = Cursors.WaitCursor;
            // The document path runs only when ConnectSelected returns a registration. The passed
            // registration is used only to match an existing pane or to initialize a new one, and
            // the wait cursor is reset on both exits.
            if (ConnectSelected() != null)
            {
                foreach (IDockable document in DM.Documents)
                {
                    // Panes are matched by reference to the registration, so showing the same
                    // registration again activates its pane rather than opening a second one.
                    if (document is InverterDocumentPane && (document as InverterDocumentPane).Registration == registration)
                    {
                        document.Activate();
                        Cursor = Cursors.Default;
                        return;
                    }
                }

                InverterDocumentPane newDocument = new InverterDocumentPane();
                newDocument.Initialize(registration);

                // Activation makes this pane the ActiveDocument, shows the inverter ribbon tab and
                // selects the matching tree node. Deactivation and Closing hide the tab again and
                // return to TI_Home.
                newDocument.Activated += (sender, e) =>
                {
                    ActiveDocument = (InverterDocumentPane)sender;
                    DM.Show(ActiveDocument);

                    TB_Inverter.Visibility = ElementVisibility.Visible;
                    TI_Inverter.Visibility = ElementVisibility.Visible;
                    SelectRibbonBar(TI_Inverter);
                    SelectTreeNode(ActiveDocument.Registration);
                };
                
                newDocument.Changed += (sender, e) =>
                {
                    // A change in the pane rebuilds the ribbon, then reselects the inverter tab
                    // and its settings so the user stays on the inverter view.
                    UpdateRibbonBar(false);
                    SelectRibbonBar(TI_Inverter);
                    SetInverterRibbonBar(true);   
                };

                newDocument.Deactivated += (a, e) =>
                {
                    TB_Inverter.Visibility = ElementVisibility.Hidden;
                    SelectRibbonBar(TI_Home);
                };

                // Closing hides TI_Inverter as well as TB_Inverter, while Deactivated hides only
                // TB_Inverter.
                newDocument.Closing += (a, e) =>
                {
                    TB_Inverter.Visibility = ElementVisibility.Hidden;
                    TI_Inverter.Visibility = ElementVisibility.Hidden;
                    SelectRibbonBar(TI_Home);
                };

                TB_Inverter.Visibility = ElementVisibility.Visible;
                DM.SetDocument(newDocument);
            }
            // This runs even when ConnectSelected returned null and no pane was shown.
            SetInverterRibbonBar(true);
            Cursor = Cursors.Default;
        }

        private void SetTime()
        {
            IInverterRegistration inverterRegistration;
            IInverter inverter;
            // The selected registration is cast to a group registration, and only its first child
            // receives the date and time.
            if ((inverterRegistration = ((IInverterGroupRegistration)GetSelectedRegistration()).Childs[0]) != null && (inverter = inverterRegistration.Inverter) != null)
            {
                // The status is read before connecting, so the disconnect below depends on the
                // state before this call. For example, an inverter that was already Connected is
                // not reconnected, but it is still disconnected afterward because it was not Busy.
                InverterStatus status = inverter.Status;
                if (status != InverterStatus.Busy && status != InverterStatus.Connected && status != InverterStatus.ConnectedWithSetup)
                {
                    inverterRegistration.Connect();
                    // After a fresh connection only the "GlobalData_SwRevAcControl" setting is
                    // loaded before broadcasting.
                    inverterRegistration.Inverter.LoadSettings(true,false,new string[] {"GlobalData_SwRevAcControl"});

                }
                // Date and time go out as two broadcasts on the inverter's port with a 10 ms pause
                // between them. Each broadcast reads DateTime.Now separately.
                inverterRegistration.Inverter.Protocol.SendBroadcast(inverterRegistration.Inverter.Port,"GlobalData_Date",DateTime.Now);
                Thread.Sleep(10);
                inverterRegistration.Inverter.Protocol.SendBroadcast(inverterRegistration.Inverter.Port, "GlobalData_Time", DateTime.Now);

                if (status != InverterStatus.Busy)
                {
                    inverterRegistration.Inverter.Disconnect();
                }
            }
        }

        private void InverterDelete(IInverterRegistration registration)
        {
            // Deletion edits the loaded configuration in place. It neither stores the
            // configuration nor changes ConfigurationState.
            var userConfiguration = Context.Get<IConfigurationManager>().LoadUserConfiguration();
            foreach (var registrationGroup in userConfiguration.InverterGroups)
            {
                // A direct child is removed by reference. Otherwise the group is searched
                // recursively, where matching uses Identification.
                if (registrationGroup.Childs.Contains(registration))
                {
                    registrationGroup.Childs.Remove(registration);
                }
                else
                {
                    InverterDeleteRecursive(registrationGroup, registration);
                }
                // The tree is rebuilt once for every top-level group, not once after the whole
                // loop.
                BuildRegistrationTree(userConfiguration.InverterGroups);
            }
        }

        /// <summary>
        /// Walks one group's children, removes any whose Identification equals that of the target,
        /// and descends into nested groups.
        /// </summary>
        private void InverterDeleteRecursive(IInverterGroupRegistration removeFrom, IInverterRegistration toRemove)
        {
            for (int i = 0; i < removeFrom.Childs.Count; i++)
            {
                var childRegistration = removeFrom.Childs[i];
                if (childRegistration.Identification == toRemove.Identification)
                {
                    removeFrom.Childs.Remove(childRegistration);
                }
                else if (childRegistration is IInverterGroupRegistration)
                {
                    InverterDeleteRecursive(childRegistration as IInverterGroupRegistration, toRemove);
                }
            }
        }
        /// <summary>
        /// Descends through inverter groups and hands each non-group inverter to
        /// ActualizeInverterRegistration.
        /// </summary>
        private void ActualizeInverterGroupRegistration(IInverter inverter)
        {
            if (inverter is IInverterGroup)
            {
                foreach (var childInverter in ((IInverterGroup)inverter).Childs)
                {
                    ActualizeInverterGroupRegistration(childInverter);
                }
            }
            else
            {
                ActualizeInverterRegistration(inverter);
            }
        }

        private void ActualizeInverterRegistration(IInverter inverter)
        {
            // A finder is created for the inverter's port and configuration. After the inverter
            // answers an echo, Find is called with its address about every 10 ms until at least
            // one inverter is found, with no upper limit on attempts. DoEvents keeps the UI
            // pumping during the wait.
            var finder = inverter.Protocol.CreateFinder(inverter.Port, inverter.Configuration);
            WaitForResponse(inverter);
            while (finder.FoundInverters.Count < 1)
            {
                finder.Find(inverter.Identification.Address);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private void WaitForResponse(IInverter inverter)
        {
            // The operations ribbon group is disabled while waiting. The message box blocks until
            // dismissed, then Echo is polled every 10 ms until it returns true, and only then is
            // the group enabled again.
            RBC_Home_Operations.Enabled = false;
            MessageBox.Show(Properties.Resources.Main_MB_WaitForInverterResponse_Message);
            while (!inverter.Echo())
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            RBC_Home_Operations.Enabled = true;
        }
        #endregion

        #region RegistrationGroup
        private void GroupNew()
        {
            // The dialog edits a new, unregistered group object. Nothing is added to the
            // configuration unless it returns OK.
            InverterGroupRegistration newRegistration = new InverterGroupRegistration();
            RegistrationGroupEditForm form = new RegistrationGroupEditForm();
            if (form.ShowDialog(newRegistration) == DialogResult.OK)
            {
                var configurationManager = Context.Get<IConfigurationManager>();
                // When no configuration exists yet, InitializeConfiguration runs and the group
                // list is cleared, so the new group is the only entry.
                if (configurationManager.ConfigurationState == ConfigurationState.Initial)
                {
                    InitializeConfiguration();
                    configurationManager.LoadUserConfiguration().InverterGroups.Clear();
                }
                configurationManager.LoadUserConfiguration().InverterGroups.Add(newRegistration);

                var newNode = CreateGroupNode(newRegistration);
                TV_Inverters.Nodes.Add(newNode);
                TV_Inverters.SelectedNode = newNode;

                SyncRegistrationTree(configurationManager.LoadUserConfiguration().InverterGroups);
                // The change is only marked Modified here, while GroupEdit also stores the
                // configuration immediately.
                configurationManager.ConfigurationState = ConfigurationState.Modified;
            }
        }

        private void GroupEdit(InverterGroupRegistration group)
        {
            if (group != null)
            {
                RegistrationGroupEditForm form = new RegistrationGroupEditForm();
                // The dialog edits the group object in place, so on OK only the tree, state,
                // storage and ribbon need updating.
                if (form.ShowDialog(group) == DialogResult.OK)
                {
                    var configurationManager = Context.Get<IConfigurationManager>();
                    SyncRegistrationTree(configurationManager.LoadUserConfiguration().InverterGroups);
                    configurationManager.ConfigurationState = ConfigurationState.Modified;
                    configurationManager.StoreUserConfiguration();
                    UpdateRibbonBar();
                }
            }
        }
        
        private void GroupDelete(InverterGroupRegistration group)
        {
            if (group != null)
            {
                var configurationManager = Context.Get<IConfigurationManager>();
                UserConfiguration configuration = configurationManager.LoadUserConfiguration();
                configuration.InverterGroups.Remove(group);
                SyncRegistrationTree(configuration.InverterGroups);

                // Deleting the last group returns the state to Initial. For example, removing the
                // only group leaves Count at 0, so the next InverterNew or GroupNew starts from a
                // fresh configuration.
                if (configuration.InverterGroups.Count > 0)
                {
                    configurationManager.ConfigurationState = ConfigurationState.Modified;
                }
                else
                {
                    configurationManager.ConfigurationState = ConfigurationState.Initial;
                }
            }
        }
        #endregion

        #region Maintenace commands
        private void Downgrade()
        {
            // The tree, ribbon and inverter view are refreshed after the dialog closes, whatever
            // its result.
            SetVariantForm form = new SetVariantForm(GetSelectedRegistration());
            form.ShowDialog();
            UpdateRibbonBar();
            SyncRegistrationTree();
            InverterShow(GetSelectedRegistration());
        }

        private void SelfTest()
        {
            var reg = GetSelectedRegistration();
            var selfTestForm = new SelfTestForm(reg);
            // The IsDisposed check keeps Show from running on a form that was already disposed by
            // the time its constructor returned.
            if (!selfTestForm.IsDisposed)
            {
                selfTestForm.Show(true);
            }
        }
        

        private void CountrySetup()
        {
            IInverterRegistration registration = ConnectSelected();

            if (registration != null)
            {
                Form form;
                // Variant 11 takes the AutoSetupForm path, and every other variant opens
                // CountrySettingForm.
                if(registration.Inverter.Identification.Variant != 11)
                {
                    form = new CountrySettingForm(registration);
                    form.ShowDialog();
                }
                else
                {
                    form = new AutoSetupForm(registration);
                    var result = form.ShowDialog();
                    // After a successful auto setup the inverter is disconnected before
                    // EnsureRemoveConfiguration runs.
                    if(result == DialogResult.OK)
                    {
                        DisconnectSelected();
                        EnsureRemoveConfiguration();                        
                    }
                }
                
            }
        }

        private void PerformBatch()
        {
            BatchOperationForm form = new BatchOperationForm();
            // The batch dialog receives the whole group list of the loaded user configuration.
            form.ShowDialog(Context.Get<IConfigurationManager>().LoadUserConfiguration().InverterGroups);
        }
        #endregion

        /// <summary>
        /// Command names are matched case-insensitively through ToLower. Only "showinverter" with
        /// an IInverterRegistration parameter is handled and returns true. A null name, an unknown
        /// name or a wrong parameter type returns false.
        /// </summary>
        public virtual bool ExecuteCommand(string commandName, object parameter)
        {
            if (commandName == null)
            {
                return false;
            }
            switch (commandName.ToLower())
            {
                case "showinverter":
                    {
                        var registration = parameter as IInverterRegistration;
                        if (registration != null)
                        {
                            InverterShow(registration);
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }

        #region Back to production      
        private void BackToProduction()
        {
            // Nothing happens unless the current security profile grants "support".
            if (Context.Get<ISecurityManager>().IsProfileGranted("support"))
            {
                IInverterRegistration registration = ConnectSelected();
            
                // The confirmation text combines the inverter type ID and its address, and Button2
                // makes No the default answer.
                DialogResult result = MessageBox.Show(Properties.Resources.Main_MB_BackToProduction_Message1 + " " + registration.Inverter.Type.ID 
                                            + Properties.Resources.Main_MB_BackToProduction_Message2 + " " + registration.Identification.Address 
                                            + Properties.Resources.Main_MB_BackToProduction_Message3,
                                                Properties.Resources.Main_MB_BackToProduction_Header,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
                if(result == DialogResult.Yes)
                {
                    // Mode and country are both reset to 0 first, and Setup_UpdateEEPROM is set to
                    // 1 last, after the values it follows.
                    registration.Inverter.UpdateSetting("SetupCountry_Mode", 0,true);
                    registration.Inverter.UpdateSetting("SetupCountry_Country", 0,true);
                    registration.Inverter.UpdateSetting("Setup_UpdateEEPROM", 1, true);
                }
            }           
        }
        #endregion

        private void SetupLogging()
        {
           SBE_Logging.ShowDropDown();
        }

        private void StartAutomaticRefresh()
        {
            // The image is swapped and Update repaints it before the active document refreshes
            // once, so feedback appears before the timer starts.
            BE_Inverter_RefreshAutomatic.Image = Properties.Resources.clock_refresh_on;
            Update();
            ActiveDocument.ExecuteCommand("refreshview",null);

            TM_AutoRefresh.Start();
            // The Tag names the action the button performs next, so starting sets it to
            // "autorefresh_off" and stopping sets it back to "autorefresh_on".
            BE_Inverter_RefreshAutomatic.Tag = "autorefresh_off";
        }

        private void StopAutomaticRefresh()
        {
            BE_Inverter_RefreshAutomatic.Image = Properties.Resources.clock_refresh;
            TM_AutoRefresh.Stop();
            BE_Inverter_RefreshAutomatic.Tag = "autorefresh_on";
        }

        private void TM_AutoRefresh_Tick(object sender, EventArgs e)
        {
            // Each document is cast to InverterDocumentPane, and every one is refreshed on each
            // tick, not only the active one.
            foreach (InverterDocumentPane pane in DM.Documents)
            {
                pane.ExecuteCommand("refreshview", null);
            }
        }
        private void UpdateFirmware()
        {
            IInverterRegistration registration = ConnectSelected();

            FirmwareDownloadForm form = new FirmwareDownloadForm(registration);
            form.ShowDialog();
        }

        private void RecoveryUpdate()
        {
            IInverterRegistration registration = ConnectSelected();

            // The recovery update uses the same download form as UpdateFirmware, with IsRecovery
            // set.
            FirmwareDownloadForm form = new FirmwareDownloadForm(registration) { IsRecovery = true };
            form.ShowDialog();
        }

        private void CheckForUpdates()
        {
            DownloadUpdatesForm form = new DownloadUpdatesForm();
            form.ShowDialog();
        }

        private void InitializeLoggingMenu()
        {
            // Adds one radio item per LoggingVerbosity value. Inserting each at index 0 puts the
            // items in reverse enum order above any existing drop-down items.
            foreach (object verbosity in Enum.GetValues(typeof(LoggingVerbosity)))
            {
                var item = new RadRadioButtonElement()
                {
                    Text = ("   ") + getLoggingVerbositiy(verbosity),
                    Tag = verbosity,
                    TextAlignment = ContentAlignment.MiddleLeft,
                    TextImageRelation = TextImageRelation.ImageBeforeText,
                };
                item.Click += new EventHandler(loggingVerbosityItem_Click);
                SBE_Logging.Items.Insert(0,item);
            }
           
            {
                // The drop-down caption starts from the verbosity saved in the user configuration.
                LoggingVerbosity verbosity = Context.Get<IConfigurationManager>().LoadUserConfiguration().LoggingVerbosity;
                setLoggingModeText(getLoggingVerbositiy(verbosity));
            }
        }

        private void setLoggingModeText(string text)
        {           
                SBE_Logging.Text = text;
        }

        private string getLoggingVerbositiy(Object verbosity)
        {
            // Builds the caption by putting "Logging " in front of the enum value's name.
            return "Logging "+ verbosity.ToString();
        }

        private void loggingVerbosityItem_Click(object sender, EventArgs e)
        {
            // The item's Tag holds the enum value set in InitializeLoggingMenu.
            LoggingVerbosity verbosity = (LoggingVerbosity)((RadRadioButtonElement)sender).Tag;
            setLoggingModeText(getLoggingVerbositiy(verbosity));

            // The choice is saved twice, in the user configuration through the configuration
            // manager and in the application settings.
            Context.Get<IConfigurationManager>().LoadUserConfiguration().LoggingVerbosity = verbosity;
            Context.Get<IConfigurationManager>().StoreUserConfiguration();
            Properties.Settings.Default.LoggingVerbosity = verbosity;
            Properties.Settings.Default.Save();

        }

        private void MI_LoggingExplore_Click(object sender, EventArgs e)
        {
            Process.Start("explorer.exe", Application.UserAppDataPath);
        }

        private void MI_LoggingDeleteAll_Click(object sender, EventArgs e)
        {
            System.IO.DirectoryInfo di = new DirectoryInfo(Application.UserAppDataPath);
            try
            {
                // Only "*.log" files directly in the user app-data folder are deleted, and
                // subfolders are left as they are.
                foreach (FileInfo file in di.GetFiles("*.log"))
                {
                    file.Delete();
                }
            }
            catch {/*IO Error happens if app-data-folder is not initialized, yet */}
        }

        private void ShowErrorLogs()
        {
            try
            {
                // Any exception from ConnectSelected, the form's constructor or the dialog is
                // shown as a message box instead of propagating.
                ErrorLogsForm form = new ErrorLogsForm(ConnectSelected());
                form.ShowDialog();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowG4Logs()
        {
            try
            {
                G4LogsViewer form = new G4LogsViewer(ConnectSelected());
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Dataset
        private void CbItem_Development_Click(object sender, System.EventArgs e)
        {
            // Each dataset item sets the drop-down caption and stores its record key in
            // settingsToBeRecorded, and the last click wins.
            DD_Dataset.Text = CbItem_Development.Text + " Data Set";
            settingsToBeRecorded = "developmentRecord";
        }
        private void CbItem_Production_Click(object sender, System.EventArgs e)
        {
            DD_Dataset.Text = CbItem_Production.Text + " Data Set";
            settingsToBeRecorded = "productionRecord";
        }
        private void CbItem_Support_Click(object sender, System.EventArgs e)
        {
            DD_Dataset.Text = CbItem_Support.Text + " Data Set";
            settingsToBeRecorded = "supportRecord";
        }
        private void CbItem_FieldTest_Click(object sender, EventArgs e)
        {
            DD_Dataset.Text = CbItem_FieldTest.Text + " Data Set";
            settingsToBeRecorded = "fieldTestRecord";
        }

        private void CbItem_ClimateTesting_Click(object sender, System.EventArgs e)
        {
            DD_Dataset.Text = CbItem_ClimateTesting.Text + " Data Set";
            settingsToBeRecorded = "climateTestRecord";
        }
        #endregion
        private void SolarSensor()
        {
            SolarSensorForm form = new SolarSensorForm();
            // The selected node's Tag is passed as the registration, which becomes null when the
            // Tag is not an IInverterRegistration.
            form.Open(TV_Inverters.SelectedNode.Tag as IInverterRegistration);
        }

        #region Session recording
        private void Record(bool stoppRecording)
        {

            var tn = TV_Inverters.SelectedNode;
            IInverterRegistration selectedRegistration = null;

            // Nothing is recorded when no node is selected or the node's Tag is not a
            // registration.
            if(tn != null)
            {
                selectedRegistration = tn.Tag as IInverterRegistration;
            }

            if (selectedRegistration != null)
            {
                InitiateRecord(selectedRegistration, stoppRecording);
            }
        }
        private void InitiateRecord(IInverterRegistration reg, bool stoppRecording)
        {
            // Groups are walked recursively, and each non-group registration is passed to
            // RecordSingleInverter with the same stop flag.
            if (!(reg is IInverterGroupRegistration))
            {
                RecordSingleInverter(reg, stoppRecording);
            }
            else
            {
                foreach (var child in (reg as IInverterGroupRegistration).Childs)
                {
                    InitiateRecord(child, stoppRecording);
                }
            }
        }
        #endregion
    }
}
