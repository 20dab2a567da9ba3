/*
 * Edits the irradiation sensor settings kept in the configuration of one inverter registration.
 * Open copies the stored keys into the controls and shows the dialog modally. Depending on the
 * result, it then writes the keys with Store or deletes them with Remove, and saves the user
 * configuration. While the dialog is open, a search runs a protocol finder on the chosen serial
 * port. The finder's events are passed through Post to the UI thread, where they fill the found
 * list and the progress bar and clear the finder field when the search ends. While that field is
 * set, the search button stops the search and the editing controls are locked.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.MeasurementRecorders;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Sets up the irradiation sensor recorded with an inverter: the sensor is searched on a serial
    /// port with the finder of the SolarSensor protocol and stored in the inverter's registration as
    /// the configuration keys the recording reads (SInterface, SPort, SAddress, sADType, SAD,
    /// SMaxIrradiance). The sensor always talks at 9600 baud, as the recording forces.
    /// </summary>
    public partial class SolarSensorForm : Form
    {
        /// <summary>
        /// Sent as the serial baud rate in every collection that CreateSensorConfiguration builds,
        /// so search and test both talk at this speed.
        /// </summary>
        public const string SensorBaudRate = "9600";
        /// <summary>
        /// Shown as the module type when the registration has no sADType key.
        /// </summary>
        public const string DefaultModuleType = "7017";

        /// <summary>
        /// The keys of the registration's configuration, as MainForm.RecordSingleInverter reads them.
        /// </summary>
        public static readonly string[] ConfigurationKeys = { "SInterface", "SPort", "SAddress", "sADType", "SAD", "SMaxIrradiance" };

        private IInverterRegistration registration;
        /// <summary>
        /// Not null exactly while a search runs. B_Search_Click sets it, and the SearchCompleted
        /// handler clears it on the UI thread.
        /// </summary>
        private IInverterFinder finder;

        public SolarSensorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the sensor of the inverter's registration for editing. On OK the sensor is stored
        /// in the registration and the configuration is saved; "Remove" takes the sensor away.
        /// </summary>
        /// <param name="registration">The registration of the inverter; a group or none is refused.</param>
        public void Open(IInverterRegistration registration)
        {
            // A group is refused because the sensor keys are stored in the configuration of a
            // single inverter's registration.
            if (registration == null || registration is IInverterGroupRegistration)
            {
                MessageBox.Show("Please select the inverter the irradiation sensor is recorded with.", "Solar sensor",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.registration = registration;
            // Falls back to the identification's text when the registration has no title.
            this.LBL_Inverter.Text = "Irradiation sensor recorded with " + (registration.Title ?? registration.Identification.ToString());

            ConfigurationValueCollection configuration = registration.Configuration;
            // Preselects the stored port if it is still among the serial ports. With null,
            // DisplayPorts selects the first port.
            DisplayPorts(configuration.Get<string>("SPort", null));
            this.CB_Type.Text = configuration.Get<string>("sADType", DefaultModuleType);
            // The stored values are strings, so Limit parses them and clamps them into each
            // editor's range before they are assigned.
            this.NUD_Address.Value = Limit(this.NUD_Address, configuration.Get<string>("SAddress", "1"));
            this.NUD_Channel.Value = Limit(this.NUD_Channel, configuration.Get<string>("SAD", "0"));
            this.NUD_MaxIrradiance.Value = Limit(this.NUD_MaxIrradiance, configuration.Get<string>("SMaxIrradiance", "1200"));
            // Remove is offered only when the five locating keys are all filled. SMaxIrradiance
            // plays no part in this test.
            this.B_Remove.Enabled = HasSensor(configuration);
            this.LBL_Status.Text = HasSensor(configuration) ? "A sensor is set up." : "No sensor is set up.";

            // A result of Abort removes the sensor's keys. Any other result besides OK, such as
            // Cancel, leaves the configuration as it was.
            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
            {
                // B_OK_Click keeps the dialog open while the port or the module type is missing,
                // so Store receives a port here.
                Store(registration.Configuration, SelectedPort, this.CB_Type.Text.Trim(), (int)this.NUD_Address.Value,
                    (int)this.NUD_Channel.Value, (int)this.NUD_MaxIrradiance.Value);
                // If saving fails, the error is shown but the change stays in the in-memory
                // configuration.
                SaveConfiguration();
            }
            else if (result == DialogResult.Abort)
            {
                Remove(registration.Configuration);
                SaveConfiguration();
            }
        }

        #region Configuration keys

        /// <summary>
        /// True when the registration names a sensor, i.e. when the recording builds one.
        /// </summary>
        public static bool HasSensor(ConfigurationValueCollection configuration)
        {
            // Missing keys and empty values both count as absent, because Get falls back to ""
            // here. A sensor counts as present without SMaxIrradiance.
            foreach (string key in new[] { "SInterface", "SPort", "SAddress", "sADType", "SAD" })
            {
                if (string.IsNullOrEmpty(configuration.Get<string>(key, "")))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the sensor's keys into the configuration, replacing earlier values.
        /// </summary>
        public static void Store(ConfigurationValueCollection configuration, IPort port, string moduleType, int address, int channel, int maxIrradiance)
        {
            // The values follow ConfigurationKeys index by index, so values[2], the address, goes
            // to "SAddress". Numbers use the invariant culture, so Limit parses them back the same
            // way.
            string[] values =
            {
                port.Interface.ID, port.ID, address.ToString(CultureInfo.InvariantCulture), moduleType,
                channel.ToString(CultureInfo.InvariantCulture), maxIrradiance.ToString(CultureInfo.InvariantCulture)
            };
            for (int i = 0; i < ConfigurationKeys.Length; i++)
            {
                // An existing value is overwritten in place rather than added again, which keeps
                // each key in the collection only once.
                ConfigurationValue value = configuration.FindByID(ConfigurationKeys[i]);
                if (value != null)
                {
                    value.Value = values[i];
                }
                else
                {
                    configuration.Add(ConfigurationKeys[i], values[i]);
                }
            }
        }

        public static void Remove(ConfigurationValueCollection configuration)
        {
            // All six keys are removed, including SMaxIrradiance.
            foreach (string key in ConfigurationKeys)
            {
                configuration.RemoveByID(key);
            }
        }

        /// <summary>
        /// The configuration of the sensor's commands, as the recording builds it.
        /// </summary>
        public static ConfigurationValueCollection CreateSensorConfiguration(string moduleType, int channel, int maxIrradiance)
        {
            // Built fresh from the current controls for each search and each test, so both use
            // exactly what the dialog shows.
            return new ConfigurationValueCollection
            {
                { "RS232_BaudRate", SensorBaudRate },
                { "SADType", moduleType },
                { "SAD", channel.ToString(CultureInfo.InvariantCulture) },
                { "SMaxIrradiance", maxIrradiance.ToString(CultureInfo.InvariantCulture) }
            };
        }

        private static void SaveConfiguration()
        {
            try
            {
                // Stores the program's whole user configuration, not only this registration.
                Context.Get<IConfigurationManager>().StoreUserConfiguration();
            }
            catch (Exception exception)
            {
                // The error is shown and swallowed, so Open returns normally.
                MessageBox.Show(exception.Message, "Solar sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Text that cannot be parsed falls back to the editor's minimum before clamping. For
        /// example, with a range of 0 to 100, "250" gives 100, "abc" gives 0 and "7.5" gives 7.5.
        /// </summary>
        private static decimal Limit(NumericUpDown editor, string text)
        {
            decimal value;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                value = editor.Minimum;
            }
            // Clamping is needed because assigning a NumericUpDown.Value outside Minimum..Maximum
            // throws an ArgumentOutOfRangeException.
            return Math.Max(editor.Minimum, Math.Min(editor.Maximum, value));
        }

        #endregion

        #region Port

        private void DisplayPorts(string portID)
        {
            this.CB_Port.Items.Clear();
            // Only the interface with ID "RS232" is listed. Without it, the combo box stays empty
            // and SelectedPort is null.
            IInterface serial = Context.Get<IInterfaceManager>().LoadInterfaces().Find(item => item.ID == "RS232");
            if (serial != null)
            {
                foreach (IPort port in serial.GetPorts())
                {
                    this.CB_Port.Items.Add(new PortItem(port));
                    if (port.ID == portID)
                    {
                        // The entry just added is the last one, so this selects the stored port.
                        this.CB_Port.SelectedIndex = this.CB_Port.Items.Count - 1;
                    }
                }
            }
            // Selects the first port when the stored one was not found or none was stored.
            if (this.CB_Port.SelectedIndex < 0 && this.CB_Port.Items.Count > 0)
            {
                this.CB_Port.SelectedIndex = 0;
            }
        }

        private IPort SelectedPort
        {
            get
            {
                PortItem item = this.CB_Port.SelectedItem as PortItem;
                return item != null ? item.Port : null;
            }
        }

        /// <summary>
        /// The combo box shows the port's Name through ToString, while SelectedPort gets the port
        /// itself back.
        /// </summary>
        private class PortItem
        {
            public PortItem(IPort port)
            {
                Port = port;
            }

            public IPort Port { get; private set; }

            public override string ToString()
            {
                return Port.Name;
            }
        }

        private class FoundSensor
        {
            public FoundSensor(int address)
            {
                Address = address;
            }

            public int Address { get; private set; }

            public override string ToString()
            {
                return "Address " + Address;
            }
        }

        #endregion

        #region Search and test

        private IProtocol SensorProtocol(IPort port)
        {
            // Picks the protocol that best fits the port's interface and the sensor part number. A
            // null result is reported as not installed.
            return Context.Get<IProtocolManager>().FindBestProtocol(port.Interface,
                new InverterIdentification { PartNumber = DatFileRecorder.SensorPartNumber });
        }

        private ConfigurationValueCollection SensorConfiguration()
        {
            return CreateSensorConfiguration(this.CB_Type.Text.Trim(), (int)this.NUD_Channel.Value, (int)this.NUD_MaxIrradiance.Value);
        }

        private void B_Search_Click(object sender, EventArgs e)
        {
            // The same button starts and stops a search. The finder stays set until
            // SearchCompleted clears it, so a click during a search only cancels.
            if (this.finder != null)
            {
                this.finder.Cancel();
                return;
            }
            IPort port = SelectedPort;
            if (port == null)
            {
                this.LBL_Status.Text = "Choose the serial port of the sensor.";
                return;
            }
            IProtocol protocol = SensorProtocol(port);
            if (protocol == null)
            {
                this.LBL_Status.Text = "The sensor protocol is not installed.";
                return;
            }

            // Old results and progress are cleared before the new search.
            this.LB_Found.Items.Clear();
            this.PB_Progress.Value = 0;
            this.finder = protocol.CreateFinder(port, SensorConfiguration());
            // The handlers are attached before FindAsync, so no event of this search is missed.
            this.finder.InverterFound += new EventHandler<InverterFinderEventArgs>(finder_InverterFound);
            this.finder.ProgressChanged += new EventHandler<FinderProgressEventArgs>(finder_ProgressChanged);
            this.finder.SearchCompleted += new EventHandler(finder_SearchCompleted);
            this.finder.FindAsync();
            // Locks port, type, channel and maximum while the finder works with the values it was
            // created with.
            UpdateControls();
        }

        /// <summary>
        /// Queues the work on the UI thread without waiting. It is skipped once the window has no
        /// handle or is disposed, because BeginInvoke would throw then.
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
            // Only the address is taken from the event on the calling thread, and that int is
            // captured for the UI work.
            int address = e.Inverter.Identification.Address;
            Post(delegate
            {
                this.LB_Found.Items.Add(new FoundSensor(address));
                // Selecting the first found sensor raises LB_Found_SelectedIndexChanged, which
                // copies its address into the address editor.
                if (this.LB_Found.Items.Count == 1)
                {
                    this.LB_Found.SelectedIndex = 0;
                }
            });
        }

        private void finder_ProgressChanged(object sender, FinderProgressEventArgs e)
        {
            // Clamped because ProgressBar.Value throws outside its range. For example, 130 becomes
            // 100 and -5 becomes 0.
            int progress = Math.Max(0, Math.Min(100, e.Progress));
            Post(delegate { this.PB_Progress.Value = progress; });
        }

        private void finder_SearchCompleted(object sender, EventArgs e)
        {
            Post(delegate
            {
                // Cleared on the UI thread, so UpdateControls and the next click see the search as
                // ended.
                this.finder = null;
                UpdateControls();
                this.LBL_Status.Text = string.Format("{0} sensor(s) found.", this.LB_Found.Items.Count);
            });
        }

        private void UpdateControls()
        {
            bool searching = this.finder != null;
            this.B_Search.Text = searching ? "&Stop" : "&Search";
            this.B_Test.Enabled = this.B_OK.Enabled = !searching;
            this.CB_Port.Enabled = this.CB_Type.Enabled = this.NUD_Channel.Enabled = this.NUD_MaxIrradiance.Enabled = !searching;
            if (searching)
            {
                this.LBL_Status.Text = "Searching...";
            }
        }

        private void LB_Found_SelectedIndexChanged(object sender, EventArgs e)
        {
            FoundSensor found = this.LB_Found.SelectedItem as FoundSensor;
            if (found != null)
            {
                this.NUD_Address.Value = found.Address;
            }
        }

        /// <summary>
        /// Reads the irradiation once with the settings shown, as the recording will.
        /// </summary>
        private void B_Test_Click(object sender, EventArgs e)
        {
            IPort port = SelectedPort;
            if (port == null)
            {
                this.LBL_Status.Text = "Choose the serial port of the sensor.";
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                int address = (int)this.NUD_Address.Value;
                // Builds an inverter instance only for this reading, from the address and type
                // shown and the sensor part number.
                IInverter sensor = Context.Get<IInverterManager>().CreateInverterInstance(new InverterIdentification
                {
                    Address = address,
                    PartNumber = DatFileRecorder.SensorPartNumber,
                    Description = this.CB_Type.Text.Trim(),
                    AcFirmwareRevision = new Version(0, 0, 0, 0),
                    ID = string.Format("SolarSensor{0}", address)
                });
                // The port, the protocol and the configuration are given before any measurement is
                // collected.
                sensor.Initialize(port);
                sensor.Initialize(SensorProtocol(port));
                sensor.Initialize(SensorConfiguration());
                InverterSettingValueCollection values = sensor.Type.CollectMeasurements(sensor, null);
                // The first value is taken as the irradiation. An empty collection or a Failure
                // status is reported as no answer.
                object irradiation = values.Count > 0 ? values[0].Value : null;
                this.LBL_Status.Text = irradiation != null && sensor.Status != InverterStatus.Failure
                    ? string.Format(CultureInfo.CurrentCulture, "Irradiation: {0:f0} W/m²", irradiation)
                    : string.Format("The sensor at address {0} does not answer.", address);
            }
            catch (Exception exception)
            {
                // Errors go to the status line instead of a message box, and the finally block
                // restores the cursor.
                this.LBL_Status.Text = exception.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion

        private void B_OK_Click(object sender, EventArgs e)
        {
            if (SelectedPort == null || this.CB_Type.Text.Trim().Length == 0)
            {
                this.LBL_Status.Text = "Choose the port and the module type of the sensor.";
                // Setting None keeps the modal dialog open so the missing choice can be made.
                this.DialogResult = DialogResult.None;
            }
        }

        private void SolarSensorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Copied to a local, because the completion handler may clear the field. Cancelling
            // keeps the finder from running on after the dialog has closed.
            IInverterFinder running = this.finder;
            if (running != null)
            {
                running.Cancel();
            }
        }
    }
}
