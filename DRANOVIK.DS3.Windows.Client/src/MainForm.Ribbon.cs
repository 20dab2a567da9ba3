/*
 * Computes a production pin from a user name and serial number, keeps the main form's ribbon
 * buttons enabled or visible according to the tree selection, security profile and recording
 * state, and dispatches ribbon button clicks by their lower-cased Tag string. Home and inverter
 * click handlers stop automatic refresh first (except when starting it), run the matching action,
 * and the home handler then calls UpdateRibbonBar. UpdateRibbonBar writes the inverterIsAvailable
 * and isRecording fields, which SetInverterRibbonBar, the click switch and the record action read
 * later, so it must run before those. Loading, saving and removing configurations go through
 * IConfigurationManager and end by rebuilding the ribbon.
 */
#region

using System;
using System.Text;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.MeasurementRecorders;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Utilities;
using DRANOVIK.DS3.Windows.Client.Properties;
using DRANOVIK.Windows;
using Telerik.WinControls;
using Telerik.WinControls.UI;

#endregion

namespace DRANOVIK.DS3.Windows.Client
{
    public partial class MainForm
    {
        #region Methods

        /// <summary>
        /// Calculates this instance production pin. 
        /// </summary>
        /// <param name="username">Name of the user.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>Pin</returns>
        private UInt32 CalcProductionPin(string username, string serialNumber)
        {
            // Resets the shared crc accumulator; CalcCRC only folds bytes into whatever crc
            // already holds, so without this reset an earlier pin calculation would carry into
            // this one.
            this.crc = 0;
            this.CalcCRC(serialNumber);
            this.CalcCRC(username);
            this.CalcCRC("PROD");
            this.CalcCRC(username);
            this.CalcCRC(serialNumber);
            // The first pass feeds serial, user, "PROD", user, serial in that order, and its
            // 16-bit result is moved into the upper half of the pin.
            UInt32 pin = Convert.ToUInt32(this.crc) << 16;

            // The second pass starts from zero again and uses the mirrored order user, serial,
            // "PROD", serial, user, so the two halves are computed from different byte sequences
            // of the same inputs.
            this.crc = 0;
            this.CalcCRC(username);
            this.CalcCRC(serialNumber);
            this.CalcCRC("PROD");
            this.CalcCRC(serialNumber);
            this.CalcCRC(username);
            // The upper half has all low 16 bits clear, so adding acts like OR: a first result of
            // 0x1234 and a second of 0xABCD give 0x1234ABCD.
            pin += Convert.ToUInt32(this.crc);

            return pin;
        }


        /// <summary>
        /// Calculates the CRC.
        /// </summary>
        /// <param name="textString">The text string.</param>
        private void CalcCRC(string textString)
        {
            // ASCIIEncoding turns characters outside the ASCII range into '?' bytes, so such
            // characters all contribute the same byte; an empty string adds no bytes and leaves
            // crc as it was.
            var encoding = new ASCIIEncoding();
            var byteString = encoding.GetBytes(textString);
            for (int i = 0; i < byteString.Length; i++)
            {
                // Each byte is XORed into the low eight bits of the accumulator; the casts keep
                // crc at 16 bits throughout.
                this.crc = (UInt16) (this.crc ^ byteString[i]);
                // Eight steps per byte, one per bit, shifting right so the least significant bit
                // is processed first.
                for (int j = 0; j < 8; j++)
                {
                    // When the bit about to be shifted out is 1, the shifted value is XORed with
                    // 0xA001; when it is 0 the value is only shifted.
                    if ((this.crc & 0x1) != 0)
                    {
                        this.crc = (UInt16) (this.crc >> 1);
                        this.crc = (UInt16) (this.crc ^ 0xA001);
                    }
                    else
                        this.crc = (UInt16) (this.crc >> 1);
                }
            }
        }

        /// <summary>
        /// Update the ribbon bar.
        /// </summary>
        private void UpdateRibbonBar()
        {
            // Uses check = true, so availability and gradability are queried through
            // IsInverterAvailable and IInverterManager.IsGradable rather than read from the cached
            // status.
            this.UpdateRibbonBar(true);
        }

        /// <summary>
        /// Rebuilds the ribbon from the current state: check = false takes availability from
        /// Inverter.Status alone and leaves gradable false. Sets the inverterIsAvailable and
        /// isRecording fields as side effects.
        /// </summary>
        private void UpdateRibbonBar(bool check)
        {
            // Save is enabled only when the user configuration holds at least one group, which
            // SaveConfiguration needs because it reads InverterGroups[0].
            if(Context.Get<IConfigurationManager>().LoadUserConfiguration().InverterGroups.Count > 0)
            {
                this.BE_SaveConfiguration.Enabled = true;
            }
            else
            {
                this.BE_SaveConfiguration.Enabled = false;
            }


            // registration stays null when nothing is selected or the node's Tag is not an
            // IInverterRegistration, and the final else branch then resets the selection buttons.
            RadTreeNode node = TV_Inverters.SelectedNode;
            IInverterRegistration registration = null;
            if (node != null)
            {
                registration = node.Tag as IInverterRegistration;
            }

            // The logging split button is hidden on every refresh regardless of the selection.
            this.SBE_Logging.Visibility = ElementVisibility.Hidden;

            if (registration != null)
            {
                this.BE_Home_SelectionEdit.Enabled = true;
                this.BE_Home_SelectionDelete.Enabled = true;

                if (registration != null)
                {
                    // A plain group (one that is not also a rack or a module) gets the group
                    // layout: only SyncClock is shown among the selection actions and Show is
                    // disabled.
                    if (registration is IInverterGroupRegistration && !(registration.Inverter is IRack) &&
                        !(registration.Inverter is IModule))
                    {
                        // An empty group title is displayed as "New group".
                        this.RBC_Home_Selection.Text = registration.Title.Length > 0 ? registration.Title : "New group";

                        this.BE_Home_SelectionShow.Enabled = false;

                        this.BE_Home_Selection_SyncClock.Visibility = ElementVisibility.Visible;
                        this.BE_Home_Selection_ErrorLogs.Visibility = ElementVisibility.Hidden;
                        this.BE_Home_Selection_GridSelection.Visibility = ElementVisibility.Hidden;
                        this.BE_Home_Selection_Downgrade.Visibility = ElementVisibility.Hidden;
                        this.BE_Home_Selection_SelfTest.Visibility = ElementVisibility.Hidden;
                        this.BE_Home_Selection_BackToProductionMode.Visibility = ElementVisibility.Hidden;
                        this.BE_Home_Selection_Snapshot.Visibility = ElementVisibility.Hidden;
                    }
                    else
                    {
                        this.RBC_Home_Selection.Text = registration.Identification.Description;
                        this.BE_Home_Selection_SyncClock.Visibility = ElementVisibility.Hidden;


                        // Nested group registrations are descended through their first child until
                        // a non-group registration is reached, so the status and capability
                        // queries below run against a single inverter.
                        while (registration is InverterGroupRegistration)
                        {
                            registration = (registration as InverterGroupRegistration).Childs[0];
                        }
                        // gradable stays false when check is false, which hides and disables
                        // Downgrade and leaves BackToProductionMode depending on grid selection
                        // only.
                        var gradable = false;
                        if (check)
                        {
                            inverterIsAvailable = IsInverterAvailable(registration);
                            gradable = Context.Get<IInverterManager>().IsGradable(registration);
                        }
                        else
                        {
                            // Without check, the inverter counts as available when its status is
                            // Available, BootLoaderAvailable or ProductionAvailable; any other
                            // status makes it unavailable.
                            inverterIsAvailable = registration.Inverter.Status == InverterStatus.Available ||
                                                  registration.Inverter.Status ==
                                                  InverterStatus.BootLoaderAvailable ||
                                                  registration.Inverter.Status == InverterStatus.ProductionAvailable;
                        }
                        // Visibility below reflects what the inverter offers; the Enabled values
                        // set afterwards also require inverterIsAvailable, so a button can be
                        // visible but disabled.
                        this.BE_Home_Selection_ErrorLogs.Visibility = Context.Get<IInverterManager>().HasErrorLogs(registration) || Context.Get<IInverterManager>().HasG4Logs(registration) ? ElementVisibility.Visible : ElementVisibility.Hidden;
                        this.BE_Home_Selection_GridSelection.Visibility =
                            Context.Get<IInverterManager>().HasGridSelection(registration)
                                ? ElementVisibility.Visible
                                : ElementVisibility.Hidden;
                        // BackToProductionMode is shown for grid selection or for a gradable
                        // inverter not open for downgrade, while Downgrade is shown for a gradable
                        // inverter that is open for downgrade, so the gradable cases never show
                        // both.
                        this.BE_Home_Selection_BackToProductionMode.Visibility =
                            (Context.Get<IInverterManager>().HasGridSelection(registration) ||
                             (!Context.Get<IInverterManager>().IsOpenForDowngrade(registration) && gradable))
                                ? ElementVisibility.Visible
                                : ElementVisibility.Hidden;
                        this.BE_Home_Selection_Downgrade.Visibility = gradable && Context.Get<IInverterManager>().IsOpenForDowngrade(registration)
                                                                          ? ElementVisibility.Visible
                                                                          : ElementVisibility.Hidden;
                        this.BE_Home_Selection_SelfTest.Visibility =
                            Context.Get<IInverterManager>().IsSelftestCapable(registration)
                                ? ElementVisibility.Visible
                                : ElementVisibility.Hidden;
                        this.BE_Home_Selection_Snapshot.Visibility = ElementVisibility.Visible;
                        if (inverterIsAvailable)
                        {
                            this.BE_Home_SelectionShow.Enabled = true;
                            this.BE_Home_Selection_ErrorLogs.Enabled = Context.Get<IInverterManager>().HasErrorLogs(registration) || Context.Get<IInverterManager>().HasG4Logs(registration);
                            this.BE_Home_Selection_GridSelection.Enabled =
                                Context.Get<IInverterManager>().HasGridSelection(registration);
                            // Unlike visibility, the gradable path here also needs the "support"
                            // profile: gradable, not open for downgrade, no grid selection and no
                            // support profile gives a visible but disabled button.
                            this.BE_Home_Selection_BackToProductionMode.Enabled = 
                                Context.Get<IInverterManager>().HasGridSelection(registration)
                                || (!Context.Get<IInverterManager>().IsOpenForDowngrade(registration) && gradable && Context.Get<ISecurityManager>().IsProfileGranted("support"));
                            // Enabled depends only on gradable, while visibility above also needs
                            // IsOpenForDowngrade, so a gradable inverter not open for downgrade
                            // has Downgrade enabled but hidden.
                            this.BE_Home_Selection_Downgrade.Enabled = gradable;
                            this.BE_Home_Selection_SelfTest.Enabled =
                                Context.Get<IInverterManager>().IsSelftestCapable(registration);
                            this.BE_Home_Selection_Snapshot.Enabled = true;
                        }
                        else
                        {
                            this.BE_Home_SelectionShow.Enabled = false;
                            this.BE_Home_Selection_Downgrade.Enabled = false;
                            this.BE_Home_Selection_ErrorLogs.Enabled = false;
                            this.BE_Home_Selection_GridSelection.Enabled = false;
                            this.BE_Home_Selection_BackToProductionMode.Enabled = false;
                            this.BE_Home_Selection_SelfTest.Enabled = false;
                            this.BE_Home_Selection_Snapshot.Enabled = false;
                        }
                        // Fills the inverter tab from the active document; this runs only in the
                        // single-inverter branch, not for plain groups.
                        SetInverterRibbonBar(true);
                    }
                }
            }
            else
            {
                // No usable selection: the header falls back to the resource text and all
                // selection-specific actions are disabled or hidden.
                this.RBC_Home_Selection.Text = Resources.Main_Selection_Selection;
                this.BE_Home_SelectionShow.Enabled = false;
                this.BE_Home_SelectionEdit.Enabled = false;
                this.BE_Home_SelectionDelete.Enabled = false;
                this.BE_Home_Selection_SyncClock.Visibility = ElementVisibility.Hidden;
                this.BE_Home_Selection_ErrorLogs.Visibility = ElementVisibility.Hidden;
                this.BE_Home_Selection_GridSelection.Visibility = ElementVisibility.Hidden;
                this.BE_Home_Selection_Downgrade.Visibility = ElementVisibility.Hidden;
                this.BE_Home_Selection_SelfTest.Visibility = ElementVisibility.Hidden;
                this.BE_Home_Selection_BackToProductionMode.Visibility = ElementVisibility.Hidden;
                this.BE_Home_Selection_Snapshot.Visibility = ElementVisibility.Hidden;
            }

            // The monitoring group appears only for users granted the "support" profile and only
            // while something is selected.
            if (Context.Get<ISecurityManager>().IsProfileGranted("support"))
            {
                if (registration != null)
                {
                    if (!(registration is IInverterGroupRegistration))
                    {
                        this.RBC_Home_Monitoring.Visibility = ElementVisibility.Visible;
                        DatFileRecorder recorder = null;
                        // Every recorder is scanned without breaking, so when several recorders
                        // hold the selected inverter the last one found is used; ConnectSelected
                        // is called once per inverter checked.
                        foreach (DatFileRecorder r in recordersCollection)
                        {
                            foreach (IInverter inverter in r.Inverters)
                            {
                                if (inverter == this.ConnectSelected().Inverter)
                                {
                                    recorder = r;
                                }
                            }
                        }
                        if (recorder != null)
                        {
                            if (recorder.IsRecording)
                            {
                                this.BE_Record.Text = Resources.Main_StopRecording;
                            }
                            else
                            {
                                this.BE_Record.Text = Resources.Main_StartRecording;
                            }
                            // Cached for the "record" click, which passes this value to Record to
                            // decide between starting and stopping.
                            isRecording = recorder.IsRecording;
                        }
                        else
                        {
                            this.BE_Record.Text = Resources.Main_StartRecording;
                            isRecording = false;
                        }
                    }
                    else
                    {
                        // For a group, the first recorder found that is recording and holds any
                        // child inverter decides the button text.
                        this.RBC_Home_Monitoring.Visibility = ElementVisibility.Visible;

                        DatFileRecorder recorder = null;
                        foreach (IInverterRegistration childRegistration in this.GetSelectedRegistrationGroup().Childs)
                        {
                            foreach (DatFileRecorder r in recordersCollection)
                            {
                                // Only recorders that are recording are matched here, so a found
                                // recorder always has IsRecording true; otherwise the text falls
                                // back to Start.
                                if (r.IsRecording == true)
                                {
                                    foreach (IInverter inverter in r.Inverters)
                                    {
                                        if (childRegistration.Inverter == inverter)
                                        {
                                            recorder = r;
                                            break;
                                        }
                                    }
                                }
                                // Leaves the recorder loop once a match is found; the check below
                                // then leaves the child loop.
                                if (recorder != null)
                                {
                                    break;
                                }
                            }
                            if (recorder != null)
                            {
                                break;
                            }
                        }
                        if (recorder != null)
                        {
                            if (recorder.IsRecording)
                            {
                                this.BE_Record.Text = Resources.Main_StopRecording;
                            }
                            else
                            {
                                this.BE_Record.Text = Resources.Main_StartRecording;
                            }
                            isRecording = recorder.IsRecording;
                        }
                        else
                        {
                            this.BE_Record.Text = Resources.Main_StartRecording;
                            isRecording = false;
                        }


                    }

                }
                else
                {
                    this.RBC_Home_Monitoring.Visibility = ElementVisibility.Hidden;
                }
            }
            else
            {
                this.RBC_Home_Monitoring.Visibility = ElementVisibility.Hidden;
            }
            // These elements are shown or hidden by the "development" profile alone, independent
            // of the selection.
            this.RBC_Home_Operations.Visibility = this.GetProfileVisibility("development");
            this.BE_Operation_Batch.Visibility = this.GetProfileVisibility("development");
            this.BE_CheckForUpdates.Visibility = this.GetProfileVisibility("development");
            this.BE_BinToDat.Visibility = this.GetProfileVisibility("development");
        }

        /// <summary>
        /// Runs only when both ActiveDocument and DM.ActiveDocument exist and casts
        /// DM.ActiveDocument to InverterDocumentPane. Send needs unsent changes plus the
        /// inverterIsAvailable value cached by the last UpdateRibbonBar; SaveToEeprom is also
        /// enabled when the inverter reports HasUnstoredChanges.
        /// </summary>
        private void SetInverterRibbonBar(bool isInverter)
        {

            if (ActiveDocument!= null && DM.ActiveDocument != null)
            {
                this.TI_Inverter.Text = string.Format("{0}", ActiveDocument.Text);
                this.BE_Inverter_SendActual.Enabled = ActiveDocument.HasChanged && inverterIsAvailable;
                this.BE_Inverter_SendAll.Enabled = ActiveDocument.HasChanged && inverterIsAvailable;
                this.BE_Inverter_SaveToEeprom.Enabled = (ActiveDocument.HasChanged || ((InverterDocumentPane)DM.ActiveDocument).Registration.Inverter.HasUnstoredChanges) && inverterIsAvailable;
                this.BE_Inverter_Refresh.Enabled = isInverter;
                this.BE_Inverter_RefreshAutomatic.Enabled = isInverter && inverterIsAvailable;
                this.RE_Inverter_Undo.Enabled = true;
                this.BE_LoadSettings.Enabled = inverterIsAvailable;
                this.BE_SaveSettings.Enabled = inverterIsAvailable;
            }
        }

        private void BE_HomeButtons_Click(object sender, EventArgs e)
        {
            // Stays true unless an action sets it false, deciding which availability test the
            // closing UpdateRibbonBar uses.
            var check = true;
            this.StopAutomaticRefresh();
            var radButtonElement = (RadButtonElement) sender;
            // The Tag is lower-cased before matching; a tag matching no case does nothing here,
            // but the ribbon is still refreshed afterwards.
            string tag = (radButtonElement.Tag as string).ToLower();

            switch (tag)
            {
                case ("new_search"):
                    this.InverterNew();
                    break;
                case ("new_group"):
                    this.GroupNew();
                    // Group creation, editing and deletion store the user configuration straight
                    // after the change.
                    Context.Get<IConfigurationManager>().StoreUserConfiguration();
                    break;
                case ("load_configuration"):
                    this.LoadConfiguration();
                    break;
                case ("save_configuration"):
                    this.SaveConfiguration();
                    break;
                case ("remove_configuration"):
                    this.RemoveConfiguration();
                    break;
                case ("sync_clock"):
                    this.SetTime();
                    break;
                case ("group_edit"):
                    this.GroupEdit(this.GetSelectedRegistrationGroup());
                    Context.Get<IConfigurationManager>().StoreUserConfiguration();
                    break;
                case ("group_delete"):
                    this.DeleteSelected();
                    Context.Get<IConfigurationManager>().StoreUserConfiguration();
                    break;
                case ("registration_show"):
                    this.InverterShow(this.GetSelectedRegistration());
                    break;
                case ("options_german"):
                    this.SetCulture("de-DE");
                    break;
                case ("options_english"):
                    this.SetCulture("en-us");
                    break;
                case "about":
                    AboutBox box = new AboutBox();
                    box.Show();
                    break;
                case ("options_update"):
                    this.CheckForUpdates();
                    break;
                case "logging":
                    this.SetupLogging();
                    break;
                case "firmware_update":
                    this.UpdateFirmware();
                    break;
                case "country_setup":
                    // Inverter actions from here on are guarded by the inverterIsAvailable value
                    // cached by the last UpdateRibbonBar; when it is false the click is silently
                    // ignored.
                    if (inverterIsAvailable)
                        this.CountrySetup();
                    break;
                case "batch":
                    if (inverterIsAvailable)
                        this.PerformBatch();
                    break;
                case "autorefresh_on":
                    if (inverterIsAvailable)
                        this.StartAutomaticRefresh();
                    break;
                case "recovery":
                    if (inverterIsAvailable)
                        RecoveryUpdate();
                    break;
                case "self_test":
                    if (inverterIsAvailable)
                        SelfTest();
                    break;
                case "downgrade":
                    if (inverterIsAvailable)
                        Downgrade();
                    break;
               case "back_to_production":
                     if (inverterIsAvailable)
                         BackToProduction();
                    break;
                case "errorlogs":
                    if (inverterIsAvailable)
                    {
                        // Error logs take precedence: G4 logs are shown only when the selected
                        // registration has no error logs.
                        if (Context.Get<IInverterManager>().HasErrorLogs((InverterRegistration)(TV_Inverters.SelectedNode.Tag as InverterRegistration)))
                        {
                            this.ShowErrorLogs();
                        } 
                        else if(Context.Get<IInverterManager>().HasG4Logs((InverterRegistration)(TV_Inverters.SelectedNode.Tag as InverterRegistration)))
                        {
                            this.ShowG4Logs();
                        }
                    }
                    break;
                case "record":
                    this.Record(isRecording);
                    break;
                case "solarsensor":
                    this.SolarSensor();
                    break;
                case "disconnect_port":
                    this.DisconnectPort();
                    // After disconnecting, the refresh reads availability from Inverter.Status
                    // instead of calling IsInverterAvailable and IsGradable.
                    check = false;
                    break;
                case "snapshot":
                    this.TakeSnapshot();
                    break;

            }
            // Every home button click, including unmatched tags, ends by rebuilding the ribbon.
            this.UpdateRibbonBar(check);
        }

        private void BE_InverterButtons_Click(object sender, EventArgs e)
        {
            if (this.ActiveDocument != null)
            {
                var radButtonElement = (RadButtonElement)sender;
                string tag = (radButtonElement.Tag as string).ToLower();
                // Starting automatic refresh must not stop it first; every other tag stops it
                // before running.
                if(tag != "autorefresh_on")
                    this.StopAutomaticRefresh();

                switch (tag)
                {
                    case "save_to_eeprom":
                        var registration = this.GetSelectedRegistration();
                        // The registration is captured and the document's "storeview" command runs
                        // before the EEPROM dialog opens for that registration.
                        this.ActiveDocument.ExecuteCommand("storeview", null);
                        var updateEepRomForm = new UpdateEepRomForm();
                        updateEepRomForm.ShowDialog(registration);
                        break;
                    case "save_settings":
                        var saveForm = new SettingsSaveForm();
                        registration = this.GetSelectedRegistration();
                        saveForm.ShowDialog(registration);
                        break;
                    case "load_settings":
                        var loadForm = new SettingsLoadForm();
                        loadForm.ShowDialog(this.GetSelectedRegistration());
                        // The ribbon is rebuilt after the dialog closes so Send and Save buttons
                        // follow the document's changed state.
                        this.UpdateRibbonBar();
                        break;
                    case "refreshview":
                        // Re-checks availability, then forwards "refreshview" to the document as a
                        // command.
                        this.UpdateRibbonBar(true);
                        this.StopAutomaticRefresh();
                        this.ActiveDocument.ExecuteCommand(tag, null);
                        break;
                    case "autorefresh_on":
                        this.StartAutomaticRefresh();
                        break;
                    default:
                        // Any other tag is passed to the active document unchanged as a command
                        // name.
                        this.ActiveDocument.ExecuteCommand(tag, null);
                        break;
                }
            }
        }

        /// <summary>
        /// Tool buttons neither stop automatic refresh nor rebuild the ribbon; unmatched tags do
        /// nothing.
        /// </summary>
        private void BE_ToolsButton_Click(object sender, EventArgs eventArgs)
        {
            var radButtonElement = (RadButtonElement) sender;
            string tag = (radButtonElement.Tag as string).ToLower();
            switch (tag)
            {
                case"binconverter":
                    this.ConvertBinToDat();
                    break;
                case "inverterinstallation":
                    this.InverterInstalltionAssistant();
                    break;
            }
        }

        private void DisconnectPort()
        {
            // Acts only on a selected single inverter; groups and an empty selection are ignored.
            if (TV_Inverters.SelectedNode != null && TV_Inverters.SelectedNode.Tag is IInverterRegistration &&
                 !(TV_Inverters.SelectedNode.Tag is IInverterGroupRegistration))
            {
                IInverterRegistration inverterRegistration = ConnectSelected();

                IConnection connection = inverterRegistration.Inverter.Port.GetConnection();

                // Close is repeated until the connection reports that it is no longer open.
                while (connection.IsOpen)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Selects a ribbon bar.
        /// </summary>
        /// <param name="ribbonBar">The ribbon bar.</param>
        private void SelectRibbonBar(TabItem ribbonBar)
        {
            // Calls from other threads are queued onto the UI thread with BeginInvoke and return
            // without waiting for the tab switch.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SelectRibbonBarDelegate(this.SelectRibbonBar), new object[] { ribbonBar });
            }
            else
            {
                // Layout is suspended around the tab change; ResumeLayout(false) resumes without
                // forcing an immediate layout pass.
                this.SuspendLayout();
                this.RB_Main.RibbonBarElement.TabStripElement.SelectedTab = ribbonBar;
                this.ResumeLayout(false);
            }
        }

        #endregion

        private void TI_Home_Click(object sender, EventArgs e)
        {
            this.DP_Inverters.Activate();
        }

        private void InfoToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Downgrade runs only when the user answers Yes to the warning.
            var dr = MessageBox.Show(Resources.Main_MB_Dowangrade_Message, Resources.Main_MB_Downgrade_Header,
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dr == DialogResult.Yes)
            {
                Downgrade();
            }
        }

        #region File operations

        private void LoadConfiguration()
        {
            this.OFD_OpenConfiguration.InitialDirectory = ApplicationManagement.GetUserDataDirectory();
            DialogResult dr = this.OFD_OpenConfiguration.ShowDialog();

            if (dr == DialogResult.OK)
            {
                // Only the file name, without its directory, is kept and passed on to
                // EnsureLoadConfiguration.
                userConfigurationFileName = System.IO.Path.GetFileName(this.OFD_OpenConfiguration.FileName);
                // Unsaved changes (Changed) need confirmation with No as the default button; the
                // other listed states load directly, and any unlisted state does nothing.
                switch (Context.Get<IConfigurationManager>().ConfigurationState)
                {
                    case ConfigurationState.None:
                    case ConfigurationState.Initial:
                    case ConfigurationState.NoDemoMode:
                    case ConfigurationState.Stored:
                        EnsureLoadConfiguration(userConfigurationFileName);
                        break;
                    case ConfigurationState.Changed:
                        dr = MessageBox.Show(Resources.Main_CancelConfiguration_Message,
                                             Resources.Main_CancelConfiguration_Caption, MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                        if (dr == DialogResult.Yes)
                            EnsureLoadConfiguration(userConfigurationFileName);
                        break;
                }
            }
        }

        private void SaveConfiguration()
        {
            // Store a configuration?
            userConfigurationFileName = Context.Get<IConfigurationManager>().LoadUserConfiguration().
                                                              InverterGroups[0].Title;
            // The dialog suggests the first group's title as the file name, starting in the user
            // data directory.
            this.SFD_SaveConfiguration.FileName = userConfigurationFileName;
            this.SFD_SaveConfiguration.InitialDirectory = ApplicationManagement.GetUserDataDirectory();
            DialogResult dr = this.SFD_SaveConfiguration.ShowDialog();

            if (dr == DialogResult.OK)
            {
                // After OK the full chosen path replaces the suggested title before the
                // configuration is stored.
                userConfigurationFileName = this.SFD_SaveConfiguration.FileName;
                Context.Get<IConfigurationManager>().StoreUserConfiguration(userConfigurationFileName);
                this.UpdateRibbonBar();
            }
        }

        private void RemoveConfiguration()
        {
            // Remove the configuration?
            if (Context.Get<IConfigurationManager>().ConfigurationState == ConfigurationState.Stored)
            {
                // A stored configuration is removed without asking, a changed one only after
                // confirmation with No as the default, and any other state leaves everything as
                // is.
                EnsureRemoveConfiguration();
            }
            else if (Context.Get<IConfigurationManager>().ConfigurationState == ConfigurationState.Changed)
            {
                DialogResult dr = MessageBox.Show(Resources.Main_CancelConfiguration_Message,
                                                  Resources.Main_CancelConfiguration_Caption,
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                                  MessageBoxDefaultButton.Button2);

                if (dr == DialogResult.Yes)
                    EnsureRemoveConfiguration();
            }
        }

        private void EnsureLoadConfiguration(string fileName)
        {
            // The state is reset to None before the configuration is initialised and the tree is
            // rebuilt from the file's groups.
            Context.Get<IConfigurationManager>().ConfigurationState = ConfigurationState.None;
            InitializeConfiguration(fileName);

            this.SyncRegistrationTree(
                Context.Get<IConfigurationManager>().LoadUserConfiguration(fileName).InverterGroups);

            this.UpdateRibbonBar();
        }

        private void EnsureRemoveConfiguration()
        {
            // Tree, configuration, documents and selection are all cleared before UpdateRibbonBar,
            // so the refresh finds no selection and resets the selection buttons.
            this.TV_Inverters.Nodes.Clear();
            Context.Get<IConfigurationManager>().UnloadUserConfiguration();
            Context.Get<IConfigurationManager>().ConfigurationState = ConfigurationState.None;
            this.InitializeLoggingVerbosity();

            this.DM.CloseAllDocuments();
            this.ActiveDocument = null;
            this.TV_Inverters.SelectedNode = null;
            this.UpdateRibbonBar();
        }

        #endregion
    }
}
