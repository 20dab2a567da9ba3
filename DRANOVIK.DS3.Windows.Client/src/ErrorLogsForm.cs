using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Shows the error log of an inverter: the lines its protocol's error log reader reads, one
    /// after the other from the first until the inverter has no more, each with the texts the
    /// inverter type gives its error category and the detail bits set.
    /// </summary>
    public partial class ErrorLogsForm : Form
    {
        private readonly IInverterRegistration registration;
        private readonly List<ErrorLogLine> lines = new List<ErrorLogLine>();

        /// <summary>
        /// Creates the form for the inverter of a registration; the log is read when the form is
        /// shown.
        /// </summary>
        public ErrorLogsForm(IInverterRegistration registration)
        {
            InitializeComponent();
            this.registration = registration;

            if (registration != null && registration.Inverter != null)
            {
                IInverter inverter = registration.Inverter;
                string title = inverter.Type != null ? inverter.Type.GetTitle(registration) : registration.Title;
                this.LBL_Inverter.Text = title;
                this.Text = "Error log - " + title;
                this.SFD_Log.FileName = string.Format("Error log {0}.csv", inverter.Identification != null ? inverter.Identification.ID : registration.Title);
            }
            UpdateControls();
        }

        #region Properties

        /// <summary>
        /// The lines read so far, in the order of the log.
        /// </summary>
        public IList<ErrorLogLine> Lines
        {
            get { return this.lines.AsReadOnly(); }
        }

        /// <summary>
        /// True while the log is being read.
        /// </summary>
        public bool IsReading
        {
            get { return this.BW_Read.IsBusy; }
        }

        /// <summary>
        /// Raised when a reading of the log has ended.
        /// </summary>
        public event EventHandler LogRead;

        #endregion

        #region Reading

        private void ErrorLogsForm_Shown(object sender, EventArgs e)
        {
            ReadLog();
        }

        private void B_Refresh_Click(object sender, EventArgs e)
        {
            ReadLog();
        }

        /// <summary>
        /// Reads the log again from its first line; the lines come in as they are read.
        /// </summary>
        public void ReadLog()
        {
            if (this.registration == null || this.registration.Inverter == null)
            {
                this.LBL_Status.Text = "No inverter is selected.";
                return;
            }
            if (this.BW_Read.IsBusy)
            {
                return;
            }

            this.lines.Clear();
            this.DGV_Log.Rows.Clear();
            this.LBL_Status.Text = "Reading the error log...";
            Cursor = Cursors.AppStarting;
            this.BW_Read.RunWorkerAsync(CreateReader());
            UpdateControls();
        }

        private IErrorLogReader CreateReader()
        {
            IInverter inverter = this.registration.Inverter;
            IProtocol protocol = inverter.Protocol;
            if (protocol == null)
            {
                IPort port = inverter.Port ?? Context.Get<IInterfaceManager>().FindPort(this.registration.InterfaceID, this.registration.PortID);
                protocol = Context.Get<IProtocolManager>().FindBestProtocol(port.Interface, inverter);
            }
            return protocol.CreateErrorLogReader(inverter);
        }

        /// <summary>
        /// Lines are numbered from 1; the first index the inverter has no line for ends the log.
        /// </summary>
        private void BW_Read_DoWork(object sender, DoWorkEventArgs e)
        {
            IErrorLogReader reader = (IErrorLogReader)e.Argument;
            for (int index = 1; index <= ushort.MaxValue; index++)
            {
                if (this.BW_Read.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                ErrorLogLine line = reader.Read((ushort)index);
                if (line == null)
                {
                    break;
                }
                this.BW_Read.ReportProgress(0, line);
            }
        }

        private void BW_Read_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ErrorLogLine line = (ErrorLogLine)e.UserState;
            this.lines.Add(line);
            this.DGV_Log.Rows.Add(line.LineIndex, line.Timestamp.ToString("g", CultureInfo.CurrentCulture), DescribeCategory(line), DescribeDetails(line));
            this.LBL_Status.Text = string.Format("Reading the error log... {0} entries", this.lines.Count);
        }

        private void BW_Read_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            if (e.Error != null)
            {
                this.registration.Inverter.Log.LogException(e.Error);
                this.LBL_Status.Text = "The error log could not be read: " + e.Error.Message;
            }
            else if (!e.Cancelled)
            {
                this.LBL_Status.Text = this.lines.Count == 0
                    ? "The error log is empty."
                    : string.Format("{0} entries in the error log.", this.lines.Count);
            }
            UpdateControls();

            if (LogRead != null)
            {
                LogRead(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The text of the line's error category, as the inverter type describes it.
        /// </summary>
        public string DescribeCategory(ErrorLogLine line)
        {
            IInverter inverter = this.registration.Inverter;
            string text = inverter.Type.GetErrorCategoryDescription(inverter, line);
            return string.IsNullOrEmpty(text) ? line.Category.ToString(CultureInfo.InvariantCulture) : text;
        }

        /// <summary>
        /// The texts of the detail bits set in the line; the bits themselves when the inverter
        /// type describes none of them.
        /// </summary>
        public string DescribeDetails(ErrorLogLine line)
        {
            IInverter inverter = this.registration.Inverter;
            List<string> details = inverter.Type.GetErrorDetailDescription(inverter, line);
            if (details != null && details.Count > 0)
            {
                return string.Join(", ", details.ToArray());
            }
            return line.Details == 0 ? string.Empty : string.Format("0x{0:X2}", line.Details);
        }

        #endregion

        #region Saving

        private void B_Save_Click(object sender, EventArgs e)
        {
            if (this.SFD_Log.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    SaveLog(this.SFD_Log.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Writes the lines as shown into a CSV file separated by semicolons.
        /// </summary>
        public void SaveLog(string fileName)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("No.;Date / time;Error;Category;Details;Detail bits");
            foreach (ErrorLogLine line in this.lines)
            {
                text.AppendLine(string.Join(";", new[]
                {
                    line.LineIndex.ToString(CultureInfo.InvariantCulture),
                    line.Timestamp.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    Quote(DescribeCategory(line)),
                    line.Category.ToString(CultureInfo.InvariantCulture),
                    Quote(DescribeDetails(line)),
                    line.Details.ToString(CultureInfo.InvariantCulture)
                }));
            }
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        private static string Quote(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        #endregion

        private void UpdateControls()
        {
            bool ready = this.registration != null && this.registration.Inverter != null;
            this.B_Refresh.Enabled = ready && !this.BW_Read.IsBusy;
            this.B_Save.Enabled = ready && !this.BW_Read.IsBusy && this.lines.Count > 0;
        }

        /// <summary>
        /// A reading still running is stopped; the form closes once the line being read is in.
        /// </summary>
        private void ErrorLogsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.BW_Read.IsBusy)
            {
                this.BW_Read.CancelAsync();
                while (this.BW_Read.IsBusy)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
        }
    }
}
