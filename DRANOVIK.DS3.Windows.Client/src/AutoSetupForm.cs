using System;
using System.ComponentModel;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Sets an inverter up for a country in one go, through its protocol's installer: out of
    /// production mode into installation mode, MPP only operation, the country, then normal
    /// mode, each step stored into the EEPROM and waited for. An inverter already in normal mode
    /// is left alone: only the PIN of the manufacturing center lets it change its country (the
    /// country setup). The dialog ends with OK once the inverter is set up; it then runs with a
    /// new setup, which the registration no longer describes.
    /// </summary>
    public partial class AutoSetupForm : Form
    {
        private const string CountrySettingID = "SetupCountry_Country";
        private const string MppSettingID = "SetupOperation_Mode_OnlyMpp";
        private const string UpdateEepRomID = "Setup_UpdateEEPROM";

        private readonly IInverterRegistration registration;

        /// <summary>
        /// Creates the form for the inverter of a registration; the inverter is read when the
        /// form is shown.
        /// </summary>
        public AutoSetupForm(IInverterRegistration registration)
        {
            InitializeComponent();
            this.registration = registration;
            this.B_OK.Enabled = false;

            if (registration != null && registration.Inverter != null)
            {
                IInverter inverter = registration.Inverter;
                string title = inverter.Type != null ? inverter.Type.GetTitle(registration) : registration.Title;
                this.LBL_Inverter.Text = title;
                this.Text = "Automatic setup - " + title;
            }
            UpdateControls();
        }

        #region Properties

        /// <summary>
        /// The installation mode last read from the inverter.
        /// </summary>
        public InstallationMode Mode { get; private set; }

        /// <summary>
        /// The country ID last read from the inverter.
        /// </summary>
        public byte CountryId { get; private set; }

        /// <summary>
        /// True once the inverter has been set up.
        /// </summary>
        public bool IsSetUp { get; private set; }

        /// <summary>
        /// Gets or sets the ID of the country chosen.
        /// </summary>
        public byte SelectedCountryId
        {
            get { return this.CB_Countries.SelectedItem is CountryItem ? ((CountryItem)this.CB_Countries.SelectedItem).ID : (byte)0; }
            set
            {
                foreach (CountryItem item in this.CB_Countries.Items)
                {
                    if (item.ID == value)
                    {
                        this.CB_Countries.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// True while the inverter is read or set up.
        /// </summary>
        public bool IsBusy
        {
            get { return this.BW_Setup.IsBusy; }
        }

        /// <summary>
        /// Raised when a reading or a setup of the inverter has ended.
        /// </summary>
        public event EventHandler Completed;

        #endregion

        #region Reading

        private void AutoSetupForm_Shown(object sender, EventArgs e)
        {
            ReadInverter();
        }

        /// <summary>
        /// Offers the countries the inverter knows and the user may see, and reads the inverter's
        /// mode and country.
        /// </summary>
        public void ReadInverter()
        {
            if (this.registration == null || this.registration.Inverter == null || this.BW_Setup.IsBusy)
            {
                if (this.registration == null || this.registration.Inverter == null)
                {
                    this.LBL_Status.Text = "No inverter is selected.";
                }
                return;
            }

            IInverter inverter = this.registration.Inverter;
            this.CB_Countries.Items.Clear();
            InverterSetting countrySetting = inverter.Type.FindSupportedSetting(inverter, CountrySettingID);
            if (countrySetting != null)
            {
                foreach (InverterSettingOption option in countrySetting.Options)
                {
                    byte id;
                    // Country 0 is the production setting, not a country.
                    if (byte.TryParse(option.Value, out id) && id > 0 && Context.Get<ISecurityManager>().IsProfileGranted(option.RequiredProfileRead))
                    {
                        this.CB_Countries.Items.Add(new CountryItem(id, option.Resources.GetTextByCurrentCulture(option.ID)));
                    }
                }
            }
            if (this.CB_Countries.Items.Count > 0)
            {
                this.CB_Countries.SelectedIndex = 0;
            }

            this.LBL_Status.Text = "Reading the inverter...";
            Cursor = Cursors.AppStarting;
            this.BW_Setup.RunWorkerAsync(null);
            UpdateControls();
        }

        #endregion

        #region Setup

        private void B_Start_Click(object sender, EventArgs e)
        {
            if (this.Mode == InstallationMode.Normal)
            {
                ShowMessage("The inverter is in normal mode. Its country can only be changed with the PIN of the manufacturing center, in the country setup.",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CountryItem country = this.CB_Countries.SelectedItem as CountryItem;
            if (country == null)
            {
                return;
            }
            if (ShowMessage(string.Format("Set the inverter up for \"{0}\"? It takes over the grid settings of that country and goes into normal mode.", country.Text),
                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                StartSetup();
            }
        }

        /// <summary>
        /// Sets the inverter up for the country chosen, without asking.
        /// </summary>
        public bool StartSetup()
        {
            if (this.BW_Setup.IsBusy || this.SelectedCountryId == 0 || this.Mode == InstallationMode.Normal || this.registration == null || this.registration.Inverter == null)
            {
                return false;
            }
            this.LBL_Status.Text = "Setting the inverter up...";
            this.PB_Progress.Value = 0;
            Cursor = Cursors.AppStarting;
            this.BW_Setup.RunWorkerAsync(this.SelectedCountryId);
            UpdateControls();
            return true;
        }

        private sealed class SetupState
        {
            public bool SetUp;
            public InstallationMode Mode;
            public byte CountryId;
        }

        /// <summary>
        /// Without a country: reads the mode and the country. With one: sets the inverter up for
        /// it, then reads them again.
        /// </summary>
        private void BW_Setup_DoWork(object sender, DoWorkEventArgs e)
        {
            IInverter inverter = this.registration.Inverter;
            IInverterInstaller installer = GetProtocol().CreateInverterInstaller(inverter);
            try
            {
                SetupState state = new SetupState();
                state.Mode = installer.Mode;

                if (e.Argument is byte)
                {
                    byte country = (byte)e.Argument;
                    if (state.Mode == InstallationMode.Production)
                    {
                        this.BW_Setup.ReportProgress(20, "Switching to installation mode...");
                        installer.Mode = InstallationMode.Installation;
                        StoreAndWait(inverter);
                    }

                    if (inverter.Type.FindSupportedSetting(inverter, MppSettingID) != null)
                    {
                        this.BW_Setup.ReportProgress(40, "Setting MPP only operation...");
                        inverter.LoadSettings(true, false, MppSettingID);
                        if (Convert.ToInt32(inverter.GetSettingValueValue(MppSettingID) ?? 0) != 1)
                        {
                            inverter.UpdateSetting(MppSettingID, (byte)1, true);
                            StoreAndWait(inverter);
                        }
                    }

                    this.BW_Setup.ReportProgress(60, "Setting the country...");
                    installer.CountryId = country;
                    this.BW_Setup.ReportProgress(80, "Switching to normal mode...");
                    installer.Mode = InstallationMode.Normal;
                    StoreAndWait(inverter);

                    state.Mode = installer.Mode;
                    state.CountryId = installer.CountryId;
                    state.SetUp = state.Mode == InstallationMode.Normal && state.CountryId == country;
                }
                else
                {
                    state.CountryId = installer.CountryId;
                }
                e.Result = state;
            }
            finally
            {
                installer.Close();
            }
        }

        /// <summary>
        /// Asks the inverter to store into its EEPROM and waits until it answers again.
        /// </summary>
        private static void StoreAndWait(IInverter inverter)
        {
            inverter.UpdateSetting(UpdateEepRomID, (byte)1, true);
            inverter.WaitEcho();
        }

        private void BW_Setup_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.PB_Progress.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            this.LBL_Status.Text = e.UserState as string;
        }

        private void BW_Setup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            if (e.Error != null)
            {
                this.registration.Inverter.Log.LogException(e.Error);
                this.LBL_Status.Text = "The inverter could not be set up.";
                ShowMessage(this.LBL_Status.Text + Environment.NewLine + e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                SetupState state = (SetupState)e.Result;
                this.Mode = state.Mode;
                this.CountryId = state.CountryId;
                this.LBL_ModeValue.Text = string.Format("{0}, country {1}", state.Mode, DescribeCountry(state.CountryId));

                if (state.SetUp)
                {
                    this.IsSetUp = true;
                    this.PB_Progress.Value = 100;
                    this.LBL_Status.Text = string.Format("The inverter is set up for \"{0}\".", DescribeCountry(state.CountryId));
                    this.AcceptButton = this.B_OK;
                }
                else if (this.PB_Progress.Value > 0)
                {
                    this.LBL_Status.Text = "The inverter did not take over the setup.";
                    ShowMessage(this.LBL_Status.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    this.LBL_Status.Text = this.Mode == InstallationMode.Normal
                        ? "The inverter is in normal mode: use the country setup to change its country."
                        : "Choose the country and set the inverter up.";
                }
            }
            UpdateControls();

            if (Completed != null)
            {
                Completed(this, EventArgs.Empty);
            }
        }

        private string DescribeCountry(byte id)
        {
            foreach (CountryItem item in this.CB_Countries.Items)
            {
                if (item.ID == id)
                {
                    return item.Text;
                }
            }
            return id.ToString();
        }

        private IProtocol GetProtocol()
        {
            IInverter inverter = this.registration.Inverter;
            if (inverter.Protocol != null)
            {
                return inverter.Protocol;
            }
            IPort port = inverter.Port ?? Context.Get<IInterfaceManager>().FindPort(this.registration.InterfaceID, this.registration.PortID);
            return Context.Get<IProtocolManager>().FindBestProtocol(port.Interface, inverter);
        }

        #endregion

        private void UpdateControls()
        {
            bool ready = this.registration != null && this.registration.Inverter != null && !this.BW_Setup.IsBusy;
            this.CB_Countries.Enabled = ready && !this.IsSetUp && this.Mode != InstallationMode.Normal;
            this.B_Start.Enabled = ready && !this.IsSetUp && this.CB_Countries.Items.Count > 0;
            this.B_OK.Enabled = ready && this.IsSetUp;
            this.B_Cancel.Enabled = !this.BW_Setup.IsBusy;
        }

        /// <summary>
        /// The form stays open while the inverter is being set up; after a setup it ends with OK.
        /// </summary>
        private void AutoSetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.BW_Setup.IsBusy && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                return;
            }
            if (this.IsSetUp)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Shows a message; a message box.
        /// </summary>
        protected virtual DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, text, caption, buttons, icon);
        }

        private sealed class CountryItem
        {
            public CountryItem(byte id, string text)
            {
                ID = id;
                Text = text;
            }

            public byte ID { get; private set; }
            public string Text { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
