/*
 * Lets the user pick an inverter type, load a batch file of setting values for it and write those
 * values to the checked inverters of that type. ShowDialog fills the type list; choosing a type
 * lists its inverters, all checked, and drops any loaded batch. Loading reads the file into the
 * single held batch, and Run copies the checked inverters into that batch and hands it to the
 * static Run on a background thread. The results come back to the UI thread through Post, and
 * while the thread field is set, the buttons are disabled and the form refuses to close.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Writes the setting values of a batch file to several inverters of one type. The file is read
    /// by the protocol manager, which accepts only files signed with the program's key; the values
    /// are written by IProtocolManager.PerformBatchOperation and stored into each inverter's EEPROM
    /// as the batch file says.
    /// </summary>
    public partial class BatchOperationForm : Form
    {
        /// <summary>
        /// The configuration's groups; never null once ShowDialog has run.
        /// </summary>
        private InverterGroupRegistrationCollection groups;
        /// <summary>
        /// The batch loaded for the selected type, or null when none is loaded or the type changed.
        /// </summary>
        private BatchOperation batch;
        /// <summary>
        /// Set while a run is in progress and cleared on the UI thread once the results are logged;
        /// UpdateControls and FormClosing both read it as the busy flag.
        /// </summary>
        private Thread running;

        public BatchOperationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog for the inverters of the configuration's groups.
        /// </summary>
        public DialogResult ShowDialog(InverterGroupRegistrationCollection groups)
        {
            // A null collection becomes an empty one, so the later manager calls always get a
            // collection.
            this.groups = groups ?? new InverterGroupRegistrationCollection();
            DisplayTypes();
            UpdateControls();
            return ShowDialog();
        }

        #region Running

        /// <summary>
        /// Connects the batch's inverters, writes the values and tells for each inverter how many
        /// of them it took. Inverters connected here are disconnected again.
        /// </summary>
        public static Dictionary<IInverterRegistration, string> Run(BatchOperation batch)
        {
            Dictionary<IInverterRegistration, string> results = new Dictionary<IInverterRegistration, string>();
            // Only inverters that were not connected before the run go in here, so the run leaves
            // connections it found open as they were.
            List<IInverterRegistration> connectedHere = new List<IInverterRegistration>();
            foreach (IInverterRegistration registration in batch.Inverters)
            {
                try
                {
                    // The status is read before Connect, because afterwards it can no longer tell
                    // who opened the connection.
                    bool wasConnected = registration.Inverter.Status == InverterStatus.Connected;
                    registration.Connect();
                    if (!wasConnected)
                    {
                        // Added only after Connect returns; if Connect throws, the inverter is not
                        // in this list and is not disconnected later.
                        connectedHere.Add(registration);
                    }
                    if (registration.Inverter.Status != InverterStatus.Connected)
                    {
                        // An entry here marks the inverter as failed, so the counting loop below
                        // skips it and keeps this message.
                        results[registration] = "The inverter does not answer.";
                    }
                }
                catch (Exception exception)
                {
                    results[registration] = exception.Message;
                }
            }

            // Runs once for the whole batch, after every connection attempt, including the
            // inverters that failed.
            Context.Get<IProtocolManager>().PerformBatchOperation(batch);

            foreach (IInverterRegistration registration in batch.Inverters)
            {
                // At this point the dictionary holds only the connection failures.
                if (!results.ContainsKey(registration))
                {
                    int written = 0;
                    foreach (InverterSettingValue value in batch.Values)
                    {
                        InverterSettingValue held = registration.Inverter.GetSettingValueSetting(value.Setting.ID);
                        // A value counts as written only if the inverter holds it, it is no longer
                        // marked as updated, and it equals the batch value. For example, 3 matches
                        // among 5 batch values gives "3 of 5 values written."
                        if (held != null && !held.IsUpdated && object.Equals(held.Value, value.Value))
                        {
                            written++;
                        }
                    }
                    results[registration] = string.Format(CultureInfo.CurrentCulture, "{0} of {1} values written.", written, batch.Values.Count);
                }
                if (connectedHere.Contains(registration))
                {
                    try
                    {
                        // A failing disconnect is ignored, so one inverter cannot stop the others
                        // from being disconnected or the results from being returned.
                        registration.Disconnect();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return results;
        }

        #endregion

        #region Types and inverters

        private class TypeItem
        {
            public IInverterType Type;

            public override string ToString()
            {
                // The type list shows each type by its ID.
                return Type.ID;
            }
        }

        private class RegistrationItem
        {
            public IInverterRegistration Registration;

            public override string ToString()
            {
                // Falls back to the identification when the registration has no title; the log
                // lines use the same text.
                return Registration.Title ?? Registration.Identification.ToString();
            }
        }

        private void DisplayTypes()
        {
            this.CB_Type.Items.Clear();
            try
            {
                IInverterManager manager = Context.Get<IInverterManager>();
                // The registrations are initialized before their types are collected from them.
                manager.InitializeInverterRegistration(this.groups);
                foreach (IInverterType type in manager.CollectUniqueInverterTypes(this.groups))
                {
                    this.CB_Type.Items.Add(new TypeItem { Type = type });
                }
            }
            catch (Exception exception)
            {
                // A failure is only logged; the type list may then stay empty, and nothing else is
                // enabled for it.
                Log(exception.Message);
            }
            if (this.CB_Type.Items.Count > 0)
            {
                // After Clear the index is -1, so setting it to 0 raises SelectedIndexChanged, and
                // that fills the inverter list.
                this.CB_Type.SelectedIndex = 0;
            }
        }

        private IInverterType SelectedType
        {
            get
            {
                TypeItem item = this.CB_Type.SelectedItem as TypeItem;
                return item != null ? item.Type : null;
            }
        }

        private void CB_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CLB_Inverters.Items.Clear();
            if (SelectedType != null)
            {
                foreach (IInverterRegistration registration in Context.Get<IInverterManager>().CollectInvertersByType(this.groups, SelectedType))
                {
                    // Every inverter of the type starts out checked.
                    this.CLB_Inverters.Items.Add(new RegistrationItem { Registration = registration }, true);
                }
            }
            // The values of a batch belong to the type it was read for.
            SetBatch(null);
        }

        #endregion

        #region Batch file

        private void B_Browse_Click(object sender, EventArgs e)
        {
            if (this.OFD_Batch.ShowDialog(this) == DialogResult.OK)
            {
                this.TB_File.Text = this.OFD_Batch.FileName;
                LoadBatch();
            }
        }

        private void B_Load_Click(object sender, EventArgs e)
        {
            LoadBatch();
        }

        /// <summary>
        /// Reads the batch file for the type chosen; an unsigned or changed file is refused.
        /// </summary>
        private void LoadBatch()
        {
            // The old batch is dropped first, so a refused or unreadable file leaves no stale
            // values behind.
            SetBatch(null);
            if (SelectedType == null || this.TB_File.Text.Trim().Length == 0)
            {
                return;
            }
            try
            {
                SetBatch(Context.Get<IProtocolManager>().LoadBatchOperationFromFile(this.TB_File.Text.Trim(), SelectedType));
                // Reads the count from this.batch, which SetBatch has just set from the loaded
                // file.
                Log(string.Format("{0} value(s) read for {1}.", this.batch.Values.Count, SelectedType.ID));
            }
            catch (Exception exception)
            {
                Log(exception.Message);
            }
        }

        private void SetBatch(BatchOperation value)
        {
            this.batch = value;
            this.LV_Values.Items.Clear();
            if (value != null)
            {
                foreach (InverterSettingValue setting in value.Values)
                {
                    // A setting without a title is shown by its ID.
                    ListViewItem item = new ListViewItem(string.IsNullOrEmpty(setting.Setting.Title) ? setting.Setting.ID : setting.Setting.Title);
                    item.SubItems.Add(Convert.ToString(setting.Value, CultureInfo.CurrentCulture));
                    this.LV_Values.Items.Add(item);
                }
            }
            // Run becomes enabled only when a batch with at least one value is held.
            UpdateControls();
        }

        #endregion

        #region Run

        private void B_Run_Click(object sender, EventArgs e)
        {
            BatchOperation operation = this.batch;
            // The inverters in the batch are replaced by the ones checked now, so each run writes
            // to the current selection.
            operation.Inverters.Clear();
            foreach (RegistrationItem item in this.CLB_Inverters.CheckedItems)
            {
                operation.Inverters.Add(item.Registration);
            }
            if (operation.Inverters.Count == 0)
            {
                Log("Check the inverters to write to.");
                return;
            }
            Log(string.Format("Writing to {0} inverter(s)...", operation.Inverters.Count));
            this.running = new Thread(delegate()
            {
                Dictionary<IInverterRegistration, string> results;
                try
                {
                    // The static Run blocks on the inverters, which is why it runs on its own
                    // thread rather than the UI thread.
                    results = Run(operation);
                }
                catch (Exception exception)
                {
                    results = new Dictionary<IInverterRegistration, string>();
                    // This message is posted before the results, and BeginInvoke keeps that order.
                    Post(delegate { Log(exception.Message); });
                }
                Post(delegate
                {
                    foreach (KeyValuePair<IInverterRegistration, string> result in results)
                    {
                        Log(string.Format("{0}: {1}", new RegistrationItem { Registration = result.Key }, result.Value));
                    }
                    // Cleared on the UI thread together with the final UpdateControls, so the
                    // controls and the close check see the end of the run at the same time.
                    this.running = null;
                    UpdateControls();
                });
            });
            // As a background thread, it does not keep the process alive when the application
            // exits.
            this.running.IsBackground = true;
            this.running.Name = "BatchOperation";
            this.running.Start();
            UpdateControls();
        }

        private void Post(MethodInvoker method)
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                // Without a handle there is nothing to post to, and the message is dropped;
                // FormClosing keeps the form open during a run, so this case does not arise while
                // results are pending.
                this.BeginInvoke(method);
            }
        }

        #endregion

        private void UpdateControls()
        {
            bool busy = this.running != null;
            this.B_Run.Enabled = this.batch != null && this.batch.Values.Count > 0 && !busy;
            // While busy, the type, the file and the batch cannot change under the running thread.
            this.B_Load.Enabled = this.B_Browse.Enabled = this.CB_Type.Enabled = !busy;
            this.B_Close.Enabled = !busy;
        }

        private void Log(string line)
        {
            this.TB_Log.AppendText(line + Environment.NewLine);
        }

        private void BatchOperationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The inverters are written to until the batch has run through.
            e.Cancel = this.running != null;
        }
    }
}
