/*
 * Two steps of the installation assistant. InverterSelection fills its list with the inverters of
 * the user configuration and with inverters found by a serial search, connects the chosen one and
 * returns a GridSelection built on itself. InstallationWriteStep receives the Inverter and
 * Settings of the panels before it, writes the settings on a worker thread, reads each value back,
 * and then asks the inverter to store them in its EEPROM. The finder's events and the writing
 * thread may run off the UI thread, so they reach the controls only through BeginInvoke. Both
 * panels drop those results once the handle is gone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.Windows;
using DRANOVIK.Windows.InverterInstallationControl;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// The first panel of the installation assistant: the inverter to install, searched on a serial
    /// port or taken from the configuration. Leaving it connects the inverter, which the panels
    /// after it describe (Inverter) and collect the settings for (Settings).
    /// </summary>
    public class InverterSelection : BaseInstallationPanel
    {
        /// <summary>
        /// Key of the setting that holds the grids. GetNextControlPanel goes on only when the
        /// connected inverter's type supports this setting with at least one option.
        /// </summary>
        private const string CountryCodeIdentifier = "SystemSetup_CountryCode";

        /// <summary>
        /// Non-null while a search is running. B_Search_Click and UpdateControls treat a non-null
        /// value as searching, and only finder_SearchCompleted clears it, on the UI thread.
        /// </summary>
        private IInverterFinder finder;
        /// <summary>
        /// Set only when this panel opened the connection itself. Release then disconnects only
        /// inverters that were not already connected before the assistant touched them.
        /// </summary>
        private Candidate connected;

        /// <summary>
        /// First panel, so there is no previous panel to pass on.
        /// </summary>
        public InverterSelection()
            : base(null)
        {
            InitializeComponent();
            this.Last = false;
            // Starts an empty settings dictionary; UpdateSettings and ResetSettings hand it back
            // unchanged.
            this.Settings = new InverterSettingValueDictionary();
            this.CC_Connection.Initialize();
            // Configured inverters are listed as soon as the panel is built; found inverters are
            // appended later by the search.
            DisplayRegistrations();
        }

        /// <summary>
        /// The inverters to choose from.
        /// </summary>
        public ListBox.ObjectCollection Candidates
        {
            get { return this.LB_Inverters.Items; }
        }

        /// <summary>
        /// Selects the inverter of the list to install.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.LB_Inverters.SelectedIndex; }
            set { this.LB_Inverters.SelectedIndex = value; }
        }

        #region BaseInstallationPanel

        /// <summary>
        /// Connects the inverter chosen and goes on to the grid selection. Throws when none is
        /// chosen, when it does not answer, or when its type knows no grids.
        /// </summary>
        public override BaseInstallationPanel GetNextControlPanel()
        {
            Candidate candidate = this.LB_Inverters.SelectedItem as Candidate;
            if (candidate == null)
            {
                throw new InvalidOperationException("Please search for the inverter to install and select it.");
            }
            // Any running search is cancelled before the chosen inverter is connected.
            StopSearching();
            // After Back and a different choice, the inverter this panel connected earlier is
            // disconnected first. If the same candidate is chosen again, it stays connected.
            if (this.connected != null && this.connected != candidate)
            {
                Release();
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                IInverter inverter = candidate.Connect();
                // WasConnected was sampled inside Connect before connecting. An inverter that was
                // already connected is never recorded, so Release leaves it connected. A candidate
                // recorded here stays recorded even when a check below throws, so Release still
                // disconnects it.
                if (this.connected == null && !candidate.WasConnected)
                {
                    this.connected = candidate;
                }
                // Connect can return without a connection; the status decides.
                if (inverter.Status != InverterStatus.Connected)
                {
                    throw new InvalidOperationException(string.Format("{0} does not answer.", candidate));
                }
                InverterSetting grids = inverter.Type.FindSupportedSetting(inverter, CountryCodeIdentifier);
                if (grids == null || grids.Options.Count == 0)
                {
                    throw new InvalidOperationException(string.Format("{0} offers no grid selection.", candidate));
                }
                // Inverter is assigned only after every check passes. A failed attempt leaves the
                // earlier Inverter in place.
                this.Inverter = inverter;
            }
            finally
            {
                // Runs on success and on every exception above, so the wait cursor never stays.
                Cursor = Cursors.Default;
            }
            return new GridSelection(this);
        }

        /// <summary>
        /// This panel collects no settings.
        /// </summary>
        public override InverterSettingValueDictionary UpdateSettings()
        {
            return this.Settings;
        }

        public override InverterSettingValueDictionary ResetSettings()
        {
            return this.Settings;
        }

        #endregion

        /// <summary>
        /// Stops a search and disconnects the inverter this panel connected.
        /// </summary>
        public void Release()
        {
            // Errors from Disconnect are ignored and connected is cleared in any case, so a second
            // call does nothing.
            StopSearching();
            if (this.connected != null)
            {
                try
                {
                    this.connected.Disconnect();
                }
                catch (Exception)
                {
                }
                this.connected = null;
            }
        }

        #region Candidates

        /// <summary>
        /// An inverter of the list: a registration of the configuration or an inverter found.
        /// </summary>
        private class Candidate
        {
            /// <summary>
            /// Exactly one of Registration and Found is set; when Registration is set, it takes
            /// precedence.
            /// </summary>
            public IInverterRegistration Registration;
            public IInverter Found;
            public bool WasConnected;

            private IInverter Inverter
            {
                get { return this.Registration != null ? this.Registration.Inverter : this.Found; }
            }

            public IInverter Connect()
            {
                if (this.Registration != null)
                {
                    if (this.Registration.Inverter == null)
                    {
                        // A configured inverter without an inverter object is first initialized
                        // through the inverter manager, so the status check below has an object to
                        // read.
                        Context.Get<IInverterManager>().InitializeInverterRegistration(this.Registration);
                    }
                    // Sampled before Connect, so it tells whether the inverter was connected
                    // before this call.
                    this.WasConnected = this.Registration.Inverter.Status == InverterStatus.Connected;
                    this.Registration.Connect();
                }
                else
                {
                    this.WasConnected = this.Found.Status == InverterStatus.Connected;
                    this.Found.Connect();
                }
                return Inverter;
            }

            public void Disconnect()
            {
                if (Inverter != null)
                {
                    Inverter.Disconnect();
                }
            }

            public override string ToString()
            {
                if (this.Registration != null)
                {
                    return this.Registration.Title;
                }
                // A throwaway registration lets the type build a title from the identification
                // alone. The text reads, for example, "<type title> <ID> on <port name>".
                InverterRegistration registration = new InverterRegistration { Identification = this.Found.Identification };
                return string.Format("{0} {1} on {2}", this.Found.Type.GetTitle(registration), this.Found.Identification.ID, this.Found.Port.Name);
            }
        }

        /// <summary>
        /// Walks the top-level groups of the user configuration. Without a configuration manager
        /// the list stays empty. A failure while loading is ignored, keeping whatever was already
        /// added.
        /// </summary>
        private void DisplayRegistrations()
        {
            try
            {
                IConfigurationManager configuration = Context.Get<IConfigurationManager>();
                if (configuration == null)
                {
                    return;
                }
                foreach (IInverterGroupRegistration group in configuration.LoadUserConfiguration().InverterGroups)
                {
                    AddRegistrations(group.Childs);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Recurses into nested groups, so the list holds only the leaf registrations, flattened in
        /// configuration order.
        /// </summary>
        private void AddRegistrations(InverterRegistrationCollection registrations)
        {
            foreach (IInverterRegistration registration in registrations)
            {
                IInverterGroupRegistration group = registration as IInverterGroupRegistration;
                if (group != null)
                {
                    AddRegistrations(group.Childs);
                }
                else
                {
                    this.LB_Inverters.Items.Add(new Candidate { Registration = registration });
                }
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// Reads the field once and cancels only a search that is still running. The field itself
        /// stays set until SearchCompleted is posted.
        /// </summary>
        private void StopSearching()
        {
            IInverterFinder running = this.finder;
            if (running != null && running.IsSearching)
            {
                running.Cancel();
            }
        }

        /// <summary>
        /// The button toggles: while a finder exists, a click only cancels it. A new search can
        /// start once finder_SearchCompleted has cleared the field.
        /// </summary>
        private void B_Search_Click(object sender, EventArgs e)
        {
            if (this.finder != null)
            {
                StopSearching();
                return;
            }
            if (!this.CC_Connection.IsValid)
            {
                this.LBL_Status.Text = "Choose a port and a baud rate.";
                return;
            }
            // The baud rate reaches the finder through the configuration under the key
            // "RS232_BaudRate".
            ConfigurationValueCollection configuration = new ConfigurationValueCollection { { "RS232_BaudRate", this.CC_Connection.BaudRate } };
            this.finder = this.CC_Connection.Protocol.CreateFinder(this.CC_Connection.Port, configuration);
            // Handlers are attached before FindAsync, so no early event is missed.
            this.finder.InverterFound += new EventHandler<InverterFinderEventArgs>(finder_InverterFound);
            this.finder.ProgressChanged += new EventHandler<FinderProgressEventArgs>(finder_ProgressChanged);
            this.finder.SearchCompleted += new EventHandler(finder_SearchCompleted);
            this.PB_Progress.Value = 0;
            this.finder.FindAsync();
            UpdateControls();
        }

        /// <summary>
        /// Finder events may arrive on other threads. BeginInvoke queues the work for the UI
        /// thread; before the handle exists or after disposal, the work is dropped.
        /// </summary>
        private void Post(MethodInvoker method)
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(method);
            }
        }

        private void finder_InverterFound(object sender, InverterFinderEventArgs e)
        {
            // The inverter is copied to a local before the delegate runs later on the UI thread.
            IInverter inverter = e.Inverter;
            Post(delegate
            {
                this.LB_Inverters.Items.Add(new Candidate { Found = inverter });
                // Each newly found inverter becomes the selection, so Next takes the latest one by
                // default.
                this.LB_Inverters.SelectedIndex = this.LB_Inverters.Items.Count - 1;
            });
        }

        private void finder_ProgressChanged(object sender, FinderProgressEventArgs e)
        {
            // Clamped to the bar's default range of 0 to 100, outside which ProgressBar.Value
            // throws: 120 becomes 100 and -5 becomes 0.
            int progress = Math.Max(0, Math.Min(100, e.Progress));
            Post(delegate { this.PB_Progress.Value = progress; });
        }

        private void finder_SearchCompleted(object sender, EventArgs e)
        {
            Post(delegate
            {
                this.finder = null;
                UpdateControls();
            });
        }

        /// <summary>
        /// Derives the button text, the connection control's enabled state and the status text from
        /// whether a finder exists.
        /// </summary>
        private void UpdateControls()
        {
            bool searching = this.finder != null;
            this.B_Search.Text = searching ? "&Stop" : "&Search";
            this.CC_Connection.Enabled = !searching;
            this.LBL_Status.Text = searching ? "Searching..." : string.Empty;
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.CC_Connection = new ConnectionControl();
            this.B_Search = new Button();
            this.LB_Inverters = new ListBox();
            this.PB_Progress = new ProgressBar();
            this.LBL_Status = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(26, 10);
            this.label1.Name = "label1";
            this.label1.Text = "Inverter Selection:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(27, 29);
            this.label2.Name = "label2";
            this.label2.Text = "Please connect the inverter and search for it, or select it from the configuration.";
            // 
            // CC_Connection
            // 
            this.CC_Connection.Location = new Point(27, 48);
            this.CC_Connection.Name = "CC_Connection";
            this.CC_Connection.Size = new Size(282, 86);
            this.CC_Connection.TabIndex = 1;
            // 
            // B_Search
            // 
            this.B_Search.Location = new Point(330, 69);
            this.B_Search.Name = "B_Search";
            this.B_Search.Size = new Size(100, 23);
            this.B_Search.TabIndex = 2;
            this.B_Search.Text = "&Search";
            this.B_Search.Click += new EventHandler(this.B_Search_Click);
            // 
            // LB_Inverters
            // 
            this.LB_Inverters.Location = new Point(30, 140);
            this.LB_Inverters.Name = "LB_Inverters";
            this.LB_Inverters.Size = new Size(660, 160);
            this.LB_Inverters.TabIndex = 3;
            // 
            // PB_Progress
            // 
            this.PB_Progress.Location = new Point(30, 306);
            this.PB_Progress.Name = "PB_Progress";
            this.PB_Progress.Size = new Size(660, 12);
            this.PB_Progress.TabIndex = 4;
            // 
            // LBL_Status
            // 
            this.LBL_Status.Location = new Point(27, 322);
            this.LBL_Status.Name = "LBL_Status";
            this.LBL_Status.Size = new Size(660, 16);
            // 
            // InverterSelection
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CC_Connection);
            this.Controls.Add(this.B_Search);
            this.Controls.Add(this.LB_Inverters);
            this.Controls.Add(this.PB_Progress);
            this.Controls.Add(this.LBL_Status);
            this.Name = "InverterSelection";
            this.Size = new Size(720, 344);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private Label label2;
        private ConnectionControl CC_Connection;
        private Button B_Search;
        private ListBox LB_Inverters;
        private ProgressBar PB_Progress;
        private Label LBL_Status;

        #endregion
    }

    /// <summary>
    /// The last step of the installation assistant: shows the settings the panels collected and
    /// writes them to the inverter, then has the inverter store them into its EEPROM. Each setting
    /// is read back from the inverter's reply.
    /// </summary>
    public class InstallationWriteStep : BaseInstallationPanel
    {
        /// <summary>
        /// Key of the EEPROM store request. It is written only when the inverter's type supports
        /// this setting.
        /// </summary>
        private const string UpdateEepRomIdentifier = "Setup_UpdateEEPROM";

        /// <summary>
        /// The loop below relies on Settings and Inverter being available once the base constructor
        /// returns.
        /// </summary>
        public InstallationWriteStep(BaseInstallationPanel lastPanel)
            : base(lastPanel)
        {
            InitializeComponent();
            this.Last = true;
            foreach (KeyValuePair<string, InverterSettingValue> value in this.Settings)
            {
                InverterSetting setting = this.Inverter.Type.FindSupportedSetting(this.Inverter, value.Key);
                ListViewItem item = new ListViewItem(setting != null && !string.IsNullOrEmpty(setting.Title) ? setting.Title : value.Key);
                // Rows are keyed by setting name, so ShowResults can find them by key; the third
                // column receives the result.
                item.Name = value.Key;
                item.SubItems.Add(DescribeValue(setting, value.Value.Value));
                item.SubItems.Add(string.Empty);
                this.LV_Settings.Items.Add(item);
            }
            this.LBL_Description.Text = string.Format("These settings are written to {0}. Press Write to install them.", this.Inverter.Type.GetTitle(
                new InverterRegistration { Identification = this.Inverter.Identification }));
        }

        /// <summary>
        /// The text of the setting's option of that value, else the value.
        /// </summary>
        private static string DescribeValue(InverterSetting setting, object value)
        {
            // The value is converted to the setting's type before the lookup, so a spin editor
            // decimal can match an option of another numeric type. Any failure falls back to the
            // value's own text.
            try
            {
                InverterSettingOption option = setting != null ? setting.Options.FindByValue(ConvertValue(value, setting.DataType)) : null;
                if (option != null)
                {
                    return option.Resources.GetTextByCurrentCulture(option.ID);
                }
            }
            catch (Exception)
            {
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Guards WriteAsync against a second run while the worker thread is busy.
        /// </summary>
        public bool IsWriting { get; private set; }

        /// <summary>
        /// True once every setting was written and stored.
        /// </summary>
        public bool IsWritten { get; private set; }

        /// <summary>
        /// Raised on the UI thread when writing has ended.
        /// </summary>
        public event EventHandler Completed;

        #region BaseInstallationPanel

        public override BaseInstallationPanel GetNextControlPanel()
        {
            throw new NotSupportedException("The installation ends with this step.");
        }

        public override InverterSettingValueDictionary UpdateSettings()
        {
            return this.Settings;
        }

        public override InverterSettingValueDictionary ResetSettings()
        {
            return this.Settings;
        }

        #endregion

        #region Writing

        /// <summary>
        /// Writes the settings on a thread of its own; Completed follows.
        /// </summary>
        public void WriteAsync()
        {
            // A call while writing is ignored; a call after a finished run writes everything
            // again.
            if (this.IsWriting)
            {
                return;
            }
            this.IsWriting = true;
            this.LBL_Description.Text = "Writing the settings...";
            // Inverter and Settings are read on the UI thread, before the worker thread starts.
            IInverter inverter = this.Inverter;
            InverterSettingValueDictionary settings = this.Settings;
            Thread thread = new Thread(delegate()
            {
                bool success;
                Dictionary<string, string> results;
                try
                {
                    results = WriteSettings(inverter, settings, out success);
                }
                catch (Exception exception)
                {
                    // An exception from WriteSettings becomes a single result under an empty key,
                    // which ShowResults shows as a new row.
                    results = new Dictionary<string, string> { { string.Empty, exception.Message } };
                    success = false;
                }
                // If the panel was closed meanwhile, the results are dropped and Completed is not
                // raised.
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke((MethodInvoker)delegate { ShowResults(results, success); });
                }
            });
            // A background thread does not keep the process alive when the assistant closes
            // mid-write.
            thread.IsBackground = true;
            thread.Name = "InstallationWriteStep";
            thread.Start();
        }

        private void ShowResults(Dictionary<string, string> results, bool success)
        {
            foreach (KeyValuePair<string, string> result in results)
            {
                // Results are matched to rows by key. Keys without a row, such as the EEPROM
                // request or the error entry, get a new row.
                ListViewItem item = this.LV_Settings.Items[result.Key];
                if (item == null)
                {
                    item = this.LV_Settings.Items.Add(result.Key, result.Key == UpdateEepRomIdentifier ? "Store into EEPROM" : result.Key, 0);
                    item.SubItems.Add(string.Empty);
                    item.SubItems.Add(string.Empty);
                }
                item.SubItems[2].Text = result.Value;
            }
            this.IsWriting = false;
            // Reflects only the latest run, so a failed write can be retried and set this to true.
            this.IsWritten = success;
            this.LBL_Description.Text = success
                ? "The installation is complete: the inverter holds the settings."
                : "Not every setting was installed; see the results. Press Write to try again.";
            if (this.Completed != null)
            {
                this.Completed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the settings to the inverter, converted to the types of its settings, and then
        /// the request to store them into the EEPROM. Returns a result text for each setting; success
        /// is true when the inverter took every setting as given.
        /// </summary>
        public static Dictionary<string, string> WriteSettings(IInverter inverter, InverterSettingValueDictionary settings, out bool success)
        {
            // results holds the text for each key; expected holds each converted value that was
            // sent, for the check after StoreSettings.
            Dictionary<string, string> results = new Dictionary<string, string>();
            Dictionary<string, object> expected = new Dictionary<string, object>();
            success = true;
            foreach (KeyValuePair<string, InverterSettingValue> value in settings)
            {
                InverterSetting setting = inverter.Type.FindSupportedSetting(inverter, value.Key);
                // Unsupported or read-only settings are reported and skipped, without stopping the
                // others.
                if (setting == null || !setting.IsWritable)
                {
                    results[value.Key] = "Not supported by the inverter";
                    success = false;
                    continue;
                }
                try
                {
                    object converted = ConvertValue(value.Value.Value, setting.DataType);
                    inverter.UpdateSetting(value.Key, converted);
                    expected[value.Key] = converted;
                }
                catch (Exception exception)
                {
                    results[value.Key] = exception.Message;
                    success = false;
                }
            }
            // A single StoreSettings call follows all updates; the read-back below judges the
            // outcome.
            inverter.StoreSettings();

            foreach (KeyValuePair<string, object> value in expected)
            {
                InverterSettingValue held = inverter.GetSettingValueSetting(value.Key);
                // A value still marked as updated after StoreSettings is reported as not answered.
                if (held == null || held.IsUpdated)
                {
                    results[value.Key] = "Not written: the inverter did not answer";
                    success = false;
                }
                else if (!object.Equals(held.Value, value.Value))
                {
                    results[value.Key] = string.Format(CultureInfo.CurrentCulture, "Rejected: the inverter holds {0}", held.Value);
                    success = false;
                }
                else
                {
                    results[value.Key] = "Written";
                }
            }

            // The store request is sent when at least one setting was sent without an exception,
            // even if some were rejected.
            if (expected.Count > 0 && inverter.Type.FindSupportedSetting(inverter, UpdateEepRomIdentifier) != null)
            {
                inverter.UpdateSetting(UpdateEepRomIdentifier, (byte)1);
                inverter.StoreSettings();
                InverterSettingValue stored = inverter.GetSettingValueSetting(UpdateEepRomIdentifier);
                bool isStored = stored != null && !stored.IsUpdated;
                results[UpdateEepRomIdentifier] = isStored ? "Stored" : "Not stored: the inverter did not answer";
                // Combined with &=, so an earlier failure is never overwritten by a successful
                // store.
                success &= isStored;
            }
            return results;
        }

        /// <summary>
        /// The panels hand over spin editor decimals and check box booleans; the inverter takes the
        /// type of its setting.
        /// </summary>
        public static object ConvertValue(object value, Type type)
        {
            // Null, a missing type or a value already of the target type pass through unchanged.
            if (value == null || type == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is bool)
            {
                // Check box booleans become 1 or 0 first: true for a byte setting gives 1.
                value = (bool)value ? 1 : 0;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, value);
            }
            // Uses the invariant culture, so the result does not depend on the user's regional
            // settings. For example, 50m converted to ushort gives 50.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.LBL_Description = new Label();
            this.LV_Settings = new ListView();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(26, 10);
            this.label1.Name = "label1";
            this.label1.Text = "Installation:";
            // 
            // LBL_Description
            // 
            this.LBL_Description.Location = new Point(27, 29);
            this.LBL_Description.Name = "LBL_Description";
            this.LBL_Description.Size = new Size(660, 16);
            // 
            // LV_Settings
            // 
            this.LV_Settings.Columns.Add("Setting", 250);
            this.LV_Settings.Columns.Add("Value", 150);
            this.LV_Settings.Columns.Add("Result", 250);
            this.LV_Settings.FullRowSelect = true;
            this.LV_Settings.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.LV_Settings.Location = new Point(30, 52);
            this.LV_Settings.Name = "LV_Settings";
            this.LV_Settings.Size = new Size(660, 280);
            this.LV_Settings.TabIndex = 1;
            this.LV_Settings.View = System.Windows.Forms.View.Details;
            // 
            // InstallationWriteStep
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LBL_Description);
            this.Controls.Add(this.LV_Settings);
            this.Name = "InstallationWriteStep";
            this.Size = new Size(720, 344);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private Label LBL_Description;
        private ListView LV_Settings;

        #endregion
    }
}
