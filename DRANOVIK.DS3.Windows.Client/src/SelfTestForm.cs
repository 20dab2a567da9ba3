using System;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.Windows;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Runs the grid protection self test of an inverter with the SelfTestControl, which shows
    /// the test's readings while it runs. The form connects the inverter when it is made; an
    /// inverter that cannot be reached is reported and the form disposes itself then, so it is
    /// not shown.
    /// </summary>
    public partial class SelfTestForm : Form
    {
        private readonly IInverterRegistration registration;
        private bool offline;

        /// <summary>
        /// Creates the form for the inverter of a registration and reads the inverter's current
        /// test values; check IsDisposed before showing it.
        /// </summary>
        public SelfTestForm(IInverterRegistration registration)
        {
            InitializeComponent();
            this.registration = registration;

            if (registration == null || registration.Inverter == null || registration is IInverterGroupRegistration)
            {
                ShowMessage("Select an inverter for the self test.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Dispose();
                return;
            }

            IInverter inverter = registration.Inverter;
            string title = inverter.Type != null ? inverter.Type.GetTitle(registration) : registration.Title;
            this.LBL_Inverter.Text = title;
            this.Text = "Self test - " + title;

            try
            {
                // Connects the inverter and fills the table once; an inverter that is not online
                // ends the control at once (OffLine).
                this.STC_SelfTest.Registration = registration;
            }
            catch (Exception ex)
            {
                inverter.Log.LogException(ex);
                ShowMessage("The inverter cannot be reached for the self test." + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Dispose();
                return;
            }

            if (this.offline)
            {
                ShowMessage("The inverter is not online; the self test cannot run.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Dispose();
                return;
            }
            this.LBL_Status.Text = "Start the self test when the inverter may leave the grid.";
        }

        #region Properties

        /// <summary>The control that runs the test.</summary>
        public SelfTestControl SelfTest
        {
            get { return this.STC_SelfTest; }
        }

        /// <summary>How the last test ended; null before one has.</summary>
        public EndingType? LastEnding { get; private set; }

        /// <summary>Raised when a test has ended.</summary>
        public event EventHandler TestEnded;

        #endregion

        /// <summary>
        /// Shows the form; as a dialog when modal is true, so that nothing else talks to the
        /// inverter while the test runs.
        /// </summary>
        public void Show(bool modal)
        {
            if (modal)
            {
                ShowDialog();
            }
            else
            {
                Show();
            }
        }

        private void B_Start_Click(object sender, EventArgs e)
        {
            if (ShowMessage("The self test raises and lowers the inverter's voltage and frequency limits until the grid protection trips; the inverter stops feeding in meanwhile. Start it?",
                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                StartTest();
            }
        }

        /// <summary>
        /// Starts the self test, without asking.
        /// </summary>
        public void StartTest()
        {
            if (!this.STC_SelfTest.IsBusy)
            {
                this.LastEnding = null;
                this.LBL_Status.Text = "Starting the self test...";
                this.STC_SelfTest.Start();
            }
        }

        private void STC_SelfTest_Starting(object sender, EventArgs e)
        {
            this.B_Start.Enabled = false;
            this.B_Close.Enabled = false;
            this.LBL_Status.Text = "The self test is running...";
        }

        private void STC_SelfTest_Ending(object sender, SelfTestEndingEventArgs e)
        {
            this.LastEnding = e.Ending;
            switch (e.Ending)
            {
                case EndingType.Succeeded:
                    this.LBL_Status.Text = "The self test has ended; its results are in the table.";
                    break;
                case EndingType.Error:
                    this.LBL_Status.Text = "The self test was stopped by an error.";
                    break;
                case EndingType.OffLine:
                    this.offline = true;
                    this.LBL_Status.Text = "The inverter is not online.";
                    break;
                default:
                    this.LBL_Status.Text = "The self test was stopped.";
                    break;
            }
            this.B_Start.Enabled = e.Ending != EndingType.OffLine;
            this.B_Close.Enabled = true;

            if (TestEnded != null)
            {
                TestEnded(this, EventArgs.Empty);
            }
        }

        private void B_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The form stays open while the test runs: the inverter has to finish it.
        /// </summary>
        private void SelfTestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.STC_SelfTest.IsBusy && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.LBL_Status.Text = "Wait until the self test has ended.";
            }
        }

        /// <summary>
        /// Closing ends the control's session: its tester and the inverter's connection.
        /// </summary>
        private void SelfTestForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.STC_SelfTest.Close();
        }

        /// <summary>
        /// Shows a message; a message box.
        /// </summary>
        protected virtual DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
