using System;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.Windows;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Sets up the country (grid) of an inverter with the SetupCountryEditor: it shows the
    /// inverter's installation mode and, depending on it, the way to installation mode, the
    /// choice of a country or the key and PIN exchange with the manufacturing center. A country
    /// is written only after the user has confirmed it here.
    /// </summary>
    public partial class CountrySettingForm : Form
    {
        private readonly IInverterRegistration registration;

        /// <summary>
        /// Creates the form for the inverter of a registration; the editor reads the inverter when
        /// the form is shown.
        /// </summary>
        public CountrySettingForm(IInverterRegistration registration)
        {
            InitializeComponent();
            this.registration = registration;
            this.SCE_Country.DoSelectCountry = false;

            if (registration != null && registration.Inverter != null)
            {
                IInverter inverter = registration.Inverter;
                string title = inverter.Type != null ? inverter.Type.GetTitle(registration) : registration.Title;
                this.LBL_Inverter.Text = title;
                this.Text = "Country setup - " + title;
            }
        }

        #region Properties

        /// <summary>
        /// The editor the form hosts.
        /// </summary>
        public SetupCountryEditor Editor
        {
            get { return this.SCE_Country; }
        }

        /// <summary>
        /// True while the editor reads or writes the inverter.
        /// </summary>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// Raised each time the editor has read the inverter and shows its state.
        /// </summary>
        public event EventHandler Actualized;

        #endregion

        private void CountrySettingForm_Shown(object sender, EventArgs e)
        {
            InitializeEditor();
        }

        /// <summary>
        /// Hands the inverter and its protocol to the editor, which then reads the inverter's
        /// installation mode.
        /// </summary>
        public bool InitializeEditor()
        {
            if (this.registration == null || this.registration.Inverter == null)
            {
                this.LBL_Status.Text = "No inverter is selected.";
                this.SCE_Country.Enabled = false;
                return false;
            }

            IInverter inverter = this.registration.Inverter;
            try
            {
                IProtocol protocol = inverter.Protocol;
                if (protocol == null)
                {
                    IPort port = inverter.Port ?? Context.Get<IInterfaceManager>().FindPort(this.registration.InterfaceID, this.registration.PortID);
                    protocol = Context.Get<IProtocolManager>().FindBestProtocol(port.Interface, inverter);
                }
                this.SCE_Country.Initialize(protocol, inverter);
                return true;
            }
            catch (Exception ex)
            {
                inverter.Log.LogException(ex);
                this.IsBusy = false;
                this.SCE_Country.Enabled = false;
                this.LBL_Status.Text = "The inverter's country setup cannot be read.";
                ShowMessage(this.LBL_Status.Text + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void SCE_Country_Actualizing(object sender, EventArgs e)
        {
            this.IsBusy = true;
            this.B_Close.Enabled = false;
            this.LBL_Status.Text = "Reading the inverter...";
        }

        private void SCE_Country_Actualized(object sender, EventArgs e)
        {
            this.IsBusy = false;
            this.B_Close.Enabled = true;
            string country = this.SCE_Country.CountryText;
            this.LBL_Status.Text = string.IsNullOrEmpty(country) ? "Ready." : "Country: " + country;
            if (Actualized != null)
            {
                Actualized(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The editor names the country chosen as sender; it is written only when the user
        /// confirms it.
        /// </summary>
        private void SCE_Country_CountrySelecting(object sender, EventArgs e)
        {
            string country = sender as string;
            DialogResult answer = ShowMessage(
                string.Format("Set the inverter to the country \"{0}\"? It takes over the grid settings of that country and goes into normal mode.", country),
                "Country setup", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            this.SCE_Country.DoSelectCountry = answer == DialogResult.Yes;
        }

        /// <summary>
        /// The form stays open while the editor talks to the inverter.
        /// </summary>
        private void CountrySettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.IsBusy && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows a message; a message box.
        /// </summary>
        protected virtual DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, text, caption, buttons, icon);
        }
    }
}
