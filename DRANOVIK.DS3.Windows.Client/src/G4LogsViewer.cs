using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Shows the logs of a G4 inverter. The inverter type describes each value its logs hold
    /// (Type.GetLogs: an ID naming the inverter's setting, the kind of log, a unit, a text and
    /// the actions that scale the value); the viewer reads those settings from the inverter and
    /// lists them by log.
    /// </summary>
    public partial class G4LogsViewer : Form
    {
        private const string AllLogs = "(all)";

        private readonly IInverterRegistration registration;
        private readonly List<LogValue> values = new List<LogValue>();
        private G4LogDetailCollection details = new G4LogDetailCollection();

        /// <summary>
        /// Creates the viewer for the inverter of a registration; the logs are read when the
        /// viewer is shown.
        /// </summary>
        public G4LogsViewer(IInverterRegistration registration)
        {
            InitializeComponent();
            this.registration = registration;

            if (registration != null && registration.Inverter != null)
            {
                IInverter inverter = registration.Inverter;
                string title = inverter.Type != null ? inverter.Type.GetTitle(registration) : registration.Title;
                this.LBL_Inverter.Text = title;
                this.Text = "Logs - " + title;
                this.SFD_Logs.FileName = string.Format("Logs {0}.csv", inverter.Identification != null ? inverter.Identification.ID : registration.Title);
            }
            UpdateControls();
        }

        #region Properties

        /// <summary>
        /// One value of a log as read from the inverter.
        /// </summary>
        public sealed class LogValue
        {
            public G4LogDetail Detail { get; internal set; }
            public string LogType { get; internal set; }
            public string Description { get; internal set; }
            /// <summary>The value after the detail's actions; null when it could not be read.</summary>
            public object Value { get; internal set; }
            public string Text { get; internal set; }
            public string Unit { get; internal set; }
        }

        /// <summary>
        /// The values of the last reading, in the order the inverter type describes them.
        /// </summary>
        public IList<LogValue> Values
        {
            get { return this.values.AsReadOnly(); }
        }

        /// <summary>
        /// True while the logs are being read.
        /// </summary>
        public bool IsReading
        {
            get { return this.BW_Read.IsBusy; }
        }

        /// <summary>
        /// Raised when a reading of the logs has ended.
        /// </summary>
        public event EventHandler LogsRead;

        #endregion

        #region Reading

        private void G4LogsViewer_Shown(object sender, EventArgs e)
        {
            ReadLogs();
        }

        private void B_Refresh_Click(object sender, EventArgs e)
        {
            ReadLogs();
        }

        /// <summary>
        /// Reads every value the inverter type describes; the values come in when all are read.
        /// </summary>
        public void ReadLogs()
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

            IInverter inverter = this.registration.Inverter;
            this.details = inverter.Type.GetLogs(inverter) ?? new G4LogDetailCollection();
            if (!string.IsNullOrEmpty(this.details.Title))
            {
                this.Text = "Logs - " + this.details.Title + " - " + this.LBL_Inverter.Text;
            }
            FillLogTypes();

            if (this.details.Count == 0)
            {
                this.values.Clear();
                ShowValues();
                this.LBL_Status.Text = "The inverter type describes no logs.";
                if (LogsRead != null)
                {
                    LogsRead(this, EventArgs.Empty);
                }
                return;
            }

            // Only the details naming a setting of the inverter can be read.
            List<string> ids = new List<string>();
            foreach (G4LogDetail detail in this.details)
            {
                if (!string.IsNullOrEmpty(detail.ID) && inverter.Type.FindSupportedSetting(inverter, detail.ID) != null && !ids.Contains(detail.ID))
                {
                    ids.Add(detail.ID);
                }
            }

            this.LBL_Status.Text = "Reading the logs...";
            Cursor = Cursors.AppStarting;
            this.BW_Read.RunWorkerAsync(ids.ToArray());
            UpdateControls();
        }

        private void BW_Read_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] ids = (string[])e.Argument;
            if (ids.Length > 0)
            {
                this.registration.Inverter.LoadSettings(true, false, ids);
            }
            e.Result = ids;
        }

        private void BW_Read_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            IInverter inverter = this.registration.Inverter;
            this.values.Clear();

            if (e.Error != null)
            {
                inverter.Log.LogException(e.Error);
                this.LBL_Status.Text = "The logs could not be read: " + e.Error.Message;
            }
            else if (!e.Cancelled)
            {
                List<string> ids = new List<string>((string[])e.Result);
                int read = 0;
                foreach (G4LogDetail detail in this.details)
                {
                    LogValue value = new LogValue
                    {
                        Detail = detail,
                        LogType = detail.LogType ?? string.Empty,
                        Description = Describe(detail),
                        Unit = detail.Unit ?? string.Empty
                    };
                    object raw = ids.Contains(detail.ID) ? inverter.GetSettingValueValue(detail.ID) : null;
                    if (raw != null)
                    {
                        value.Value = detail.Actions.Count > 0 ? detail.Actions.Perform(raw, CommandActionDirection.Read) : raw;
                        value.Text = Format(value.Value);
                        read++;
                    }
                    else
                    {
                        value.Text = "not available";
                    }
                    this.values.Add(value);
                }
                this.LBL_Status.Text = string.Format("{0} of {1} values read.", read, this.values.Count);
            }
            ShowValues();
            UpdateControls();

            if (LogsRead != null)
            {
                LogsRead(this, EventArgs.Empty);
            }
        }

        private static string Describe(G4LogDetail detail)
        {
            string text = detail.Resources.GetTextByCurrentCulture(null);
            if (string.IsNullOrEmpty(text))
            {
                text = detail.Text;
            }
            return string.IsNullOrEmpty(text) ? detail.ID : text;
        }

        private static string Format(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("g", CultureInfo.CurrentCulture);
            }
            if (value is float || value is double || value is decimal)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("0.###", CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        #endregion

        #region Showing

        private void FillLogTypes()
        {
            object selected = this.CB_LogType.SelectedItem;
            this.CB_LogType.Items.Clear();
            this.CB_LogType.Items.Add(AllLogs);
            foreach (G4LogDetail detail in this.details)
            {
                string logType = detail.LogType ?? string.Empty;
                if (logType.Length > 0 && !this.CB_LogType.Items.Contains(logType))
                {
                    this.CB_LogType.Items.Add(logType);
                }
            }
            this.CB_LogType.SelectedItem = selected != null && this.CB_LogType.Items.Contains(selected) ? selected : AllLogs;
        }

        private void CB_LogType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowValues();
        }

        /// <summary>
        /// Shows the values of the log chosen, or of all logs.
        /// </summary>
        private void ShowValues()
        {
            string logType = this.CB_LogType.SelectedItem as string;
            this.DGV_Logs.Rows.Clear();
            foreach (LogValue value in this.values)
            {
                if (logType == null || logType == AllLogs || value.LogType == logType)
                {
                    this.DGV_Logs.Rows.Add(value.LogType, value.Description, value.Text, value.Unit);
                }
            }
        }

        #endregion

        #region Saving

        private void B_Save_Click(object sender, EventArgs e)
        {
            if (this.SFD_Logs.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    SaveLogs(this.SFD_Logs.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Writes every value read into a CSV file separated by semicolons.
        /// </summary>
        public void SaveLogs(string fileName)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Log;ID;Description;Value;Unit");
            foreach (LogValue value in this.values)
            {
                text.AppendLine(string.Join(";", new[] { Quote(value.LogType), Quote(value.Detail.ID), Quote(value.Description), Quote(value.Text), Quote(value.Unit) }));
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
            this.B_Save.Enabled = ready && !this.BW_Read.IsBusy && this.values.Count > 0;
            this.CB_LogType.Enabled = this.CB_LogType.Items.Count > 2;
        }

        private void G4LogsViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The reading is one request per value; it is waited for, so the inverter's
            // connection is not left in the middle of a frame.
            while (this.BW_Read.IsBusy)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
