using System;
using System.Windows.Forms;
using DRANOVIK.Windows.InverterInstallationControl;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Walks the installer through the installation of an inverter, one panel after the other:
    /// the inverter (InverterSelection), the grid (GridSelection of DRANOVIK.Windows), the settings
    /// of the grid (MvdSettings, LvdSettings, CeiSettings), the final settings (FinalSettings), and
    /// the step that writes what the panels collected to the inverter (InstallationWriteStep).
    /// Back drops the settings of the panel left; each panel rebuilds its own when it is left
    /// forward.
    /// </summary>
    public partial class InverterInstallationAssistant : Form
    {
        private BaseInstallationPanel current;
        private int step;

        public InverterInstallationAssistant()
        {
            InitializeComponent();
            ShowPanel(new InverterSelection(), 1);
        }

        /// <summary>
        /// The panel shown.
        /// </summary>
        public BaseInstallationPanel CurrentPanel
        {
            get { return this.current; }
        }

        private void ShowPanel(BaseInstallationPanel panel, int number)
        {
            this.P_Content.SuspendLayout();
            if (this.current != null)
            {
                this.P_Content.Controls.Remove(this.current);
            }
            this.current = panel;
            this.step = number;
            panel.Location = new System.Drawing.Point(0, 0);
            this.P_Content.Controls.Add(panel);
            this.P_Content.ResumeLayout(true);
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            InstallationWriteStep write = this.current as InstallationWriteStep;
            bool busy = write != null && write.IsWriting;
            this.LBL_Step.Text = string.Format("Step {0}", this.step);
            this.B_Back.Enabled = this.current.GetPreviousControlPanel() != null && !busy && (write == null || !write.IsWritten);
            this.B_Next.Enabled = !busy;
            this.B_Cancel.Enabled = !busy;
            if (write == null)
            {
                this.B_Next.Text = this.current.IsLastPanel() ? "&Finish" : "&Next >";
            }
            else
            {
                this.B_Next.Text = write.IsWritten ? "&Close" : "&Write";
            }
        }

        /// <summary>
        /// Goes one step on: the panel's settings are taken over and its next panel is shown; after
        /// the last panel the settings are written. A panel that cannot go on says why.
        /// </summary>
        public void Next()
        {
            InstallationWriteStep write = this.current as InstallationWriteStep;
            if (write != null)
            {
                if (write.IsWritten)
                {
                    this.DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                write.Completed -= new EventHandler(write_Completed);
                write.Completed += new EventHandler(write_Completed);
                write.WriteAsync();
                UpdateButtons();
                return;
            }

            BaseInstallationPanel next;
            try
            {
                this.current.UpdateSettings();
                next = this.current.IsLastPanel() ? new InstallationWriteStep(this.current) : this.current.GetNextControlPanel();
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ShowPanel(next, this.step + 1);
        }

        /// <summary>
        /// Goes one step back; the settings of the panel left are dropped.
        /// </summary>
        public void Back()
        {
            BaseInstallationPanel previous = this.current.GetPreviousControlPanel();
            if (previous == null)
            {
                return;
            }
            try
            {
                this.current.ResetSettings();
            }
            catch (NotSupportedException)
            {
            }
            BaseInstallationPanel left = this.current;
            ShowPanel(previous, this.step - 1);
            left.Dispose();
        }

        private void write_Completed(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void B_Next_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void B_Back_Click(object sender, EventArgs e)
        {
            Back();
        }

        /// <summary>
        /// The inverter connected for the installation is disconnected when the assistant closes;
        /// it cannot close while the settings are written.
        /// </summary>
        private void InverterInstallationAssistant_FormClosing(object sender, FormClosingEventArgs e)
        {
            InstallationWriteStep write = this.current as InstallationWriteStep;
            if (write != null && write.IsWriting)
            {
                e.Cancel = true;
                return;
            }
            BaseInstallationPanel first = this.current;
            while (first.GetPreviousControlPanel() != null)
            {
                first = first.GetPreviousControlPanel();
            }
            InverterSelection selection = first as InverterSelection;
            if (selection != null)
            {
                selection.Release();
            }
        }
    }
}
