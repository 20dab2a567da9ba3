using System;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Stores the settings written to an inverter into its EEPROM, so that they survive a restart.
    /// The settings still marked as changed are written first, then the request Setup_UpdateEEPROM,
    /// which the inverter answers once it has stored them; that clears the inverter's unstored
    /// changes. The dialog starts at once when shown and closes itself with OK when the inverter
    /// confirmed; otherwise it tells why and offers Retry, or Cancel, which is returned.
    /// </summary>
    public partial class UpdateEepRomForm : Form
    {
        /// <summary>The setting whose write asks the inverter to store its settings.</summary>
        public const string UpdateEepRomSettingID = "Setup_UpdateEEPROM";

        private IInverterRegistration registration;

        public UpdateEepRomForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog and stores the settings of the registration's inverter.
        /// </summary>
        /// <param name="registration">The inverter to store, as selected in the tree.</param>
        /// <returns>OK when the inverter stored its settings, Cancel when the user gave up.</returns>
        public DialogResult ShowDialog(IInverterRegistration registration)
        {
            if (registration == null || registration.Inverter == null)
            {
                return DialogResult.Cancel;
            }

            this.registration = registration;
            InverterIdentification identification = registration.Identification ?? registration.Inverter.Identification;
            this.LBL_Inverter.Text = identification != null
                ? string.Format("[{0}] {1}", identification.Address, identification.Description)
                : registration.Title;
            return ShowDialog();
        }

        /// <summary>
        /// Writes the changed settings and the EEPROM request to the inverter, connecting it first
        /// when it has no connection.
        /// </summary>
        /// <returns>True when the inverter accepted the request.</returns>
        public static bool StoreIntoEepRom(IInverterRegistration registration)
        {
            IInverter inverter = registration.Inverter;
            if (inverter.Port == null || inverter.Protocol == null ||
                inverter.Status == InverterStatus.Disconnected || inverter.Status == InverterStatus.Failure)
            {
                registration.Connect();
            }

            // Values an editor updated but nobody sent yet go to the device before they are stored.
            inverter.StoreSettings();
            inverter.UpdateSetting(UpdateEepRomSettingID, (byte)1, true);

            // The protocol clears the mark of a value the inverter accepted.
            InverterSettingValue request = inverter.GetSettingValueSetting(UpdateEepRomSettingID);
            if (request != null && request.IsUpdated)
            {
                // Not accepted: the request is dropped, so that a later send does not store by
                // surprise.
                inverter.SetSetting(new InverterSettingValue(request.Setting, (byte)0));
                return false;
            }
            return !inverter.HasUnstoredChanges;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Store();
        }

        private void Store()
        {
            this.B_Retry.Enabled = false;
            this.B_Cancel.Enabled = false;
            this.PB_Progress.Style = ProgressBarStyle.Marquee;
            this.LBL_Status.Text = "Storing the settings into the EEPROM of the inverter...";
            this.Cursor = Cursors.WaitCursor;
            // Paints the state before the exchange with the device, which runs on this thread as
            // every exchange of the settings view does.
            Update();

            string error = null;
            bool stored = false;
            try
            {
                stored = StoreIntoEepRom(this.registration);
                if (!stored)
                {
                    error = "The inverter did not confirm the request.";
                }
            }
            catch (Exception exception)
            {
                error = exception.Message;
            }

            this.Cursor = Cursors.Default;
            this.PB_Progress.Style = ProgressBarStyle.Blocks;
            if (stored)
            {
                this.PB_Progress.Value = this.PB_Progress.Maximum;
                this.LBL_Status.Text = "The settings are stored in the EEPROM.";
                this.B_Cancel.Text = "OK";
                this.B_Cancel.DialogResult = DialogResult.OK;
                this.B_Cancel.Enabled = true;
                this.T_Close.Start();
            }
            else
            {
                this.PB_Progress.Value = 0;
                this.LBL_Status.Text = "The settings could not be stored: " + error;
                this.B_Retry.Enabled = true;
                this.B_Cancel.Enabled = true;
            }
        }

        private void B_Retry_Click(object sender, EventArgs e)
        {
            Store();
        }

        private void T_Close_Tick(object sender, EventArgs e)
        {
            this.T_Close.Stop();
            this.DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The close box is not offered while the inverter is being written to.
            if (!this.B_Cancel.Enabled && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
            this.T_Close.Stop();
            base.OnFormClosing(e);
        }
    }
}
