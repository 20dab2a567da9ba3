using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Writes the settings of a settings file (saved by SettingsSaveForm) to an inverter. The file
    /// is read through the inverter manager and its values are listed; those the inverter supports
    /// and the user may write are chosen at first, unless the file comes from an inverter of
    /// another type. Write sends the chosen values to the inverter; they are then changed but not
    /// yet stored into its EEPROM, which the dialog does too when asked to. For a group (a rack or
    /// a module) each device takes the values saved from the device at its address.
    /// </summary>
    public partial class SettingsLoadForm : Form
    {
        private IInverterRegistration registration;

        public SettingsLoadForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog for the registration's inverter; on Write the chosen values are sent.
        /// </summary>
        /// <param name="registration">The inverter to write the settings to.</param>
        /// <returns>OK when values were written, otherwise Cancel.</returns>
        public DialogResult ShowDialog(IInverterRegistration registration)
        {
            if (registration == null || registration.Inverter == null)
            {
                return DialogResult.Cancel;
            }

            this.registration = registration;
            this.LBL_Inverter.Text = SettingsSaveForm.GetTitle(registration);
            this.TB_File.Text = string.Empty;
            this.LV_Settings.Items.Clear();
            this.LBL_FileInfo.Text = "Choose a settings file.";
            UpdateButtons();
            return ShowDialog();
        }

        #region Loading

        /// <summary>
        /// One value of a settings file for one inverter: the setting as the inverter supports
        /// it (null when it does not) and the value saved.
        /// </summary>
        public sealed class Entry
        {
            public IInverter Inverter { get; internal set; }
            public string SettingID { get; internal set; }
            public InverterSetting Setting { get; internal set; }
            public object Value { get; internal set; }

            /// <summary>Supported, writable by the user's profile, and a value to write.</summary>
            public bool IsWritable
            {
                get { return Setting != null && Setting.IsSaveable && Value != null; }
            }
        }

        /// <summary>
        /// The devices of an inverter that settings are written to: the inverter, or the devices
        /// in a group.
        /// </summary>
        public static List<IInverter> GetDevices(IInverter inverter)
        {
            List<IInverter> result = new List<IInverter>();
            IInverterGroup group = inverter as IInverterGroup;
            if (group == null)
            {
                result.Add(inverter);
            }
            else
            {
                foreach (IInverter child in group.Childs)
                {
                    result.AddRange(GetDevices(child));
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a settings file and pairs its values with the devices of the inverter: a single
        /// inverter takes the snapshot saved at its address, or else the first one; the devices of
        /// a group take the snapshots saved at their addresses.
        /// </summary>
        public static List<Entry> ReadFile(IInverter inverter, string fileName, out InverterGroupSnapshot snapshots)
        {
            snapshots = Context.Get<IInverterManager>().LoadSnapshotsFromFile(inverter, fileName);

            List<Entry> result = new List<Entry>();
            List<IInverter> devices = GetDevices(inverter);
            foreach (IInverter device in devices)
            {
                InverterSnapshot snapshot = null;
                foreach (InverterSnapshot candidate in snapshots)
                {
                    if (device.Identification != null && candidate.Address == device.Identification.Address)
                    {
                        snapshot = candidate;
                        break;
                    }
                }
                if (snapshot == null && devices.Count == 1 && snapshots.Count > 0)
                {
                    snapshot = snapshots[0];
                }
                if (snapshot == null)
                {
                    continue;
                }

                foreach (InverterSettingSnapshot value in snapshot.Settings)
                {
                    result.Add(new Entry
                    {
                        Inverter = device,
                        SettingID = value.ID,
                        Setting = device.Type.FindSupportedSetting(device, value.ID),
                        Value = value.Value
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// True when the snapshots come from inverters of the type of the inverter's devices.
        /// </summary>
        public static bool IsSameType(IInverter inverter, InverterGroupSnapshot snapshots)
        {
            foreach (IInverter device in GetDevices(inverter))
            {
                foreach (InverterSnapshot snapshot in snapshots)
                {
                    if (device.Identification == null || snapshot.Type != device.Identification.Type)
                    {
                        return false;
                    }
                }
            }
            return snapshots.Count > 0;
        }

        /// <summary>
        /// Sends the values to their devices, connecting the registration when it has no
        /// connection, and returns those the devices did not accept.
        /// </summary>
        public static List<Entry> Write(IInverterRegistration registration, IEnumerable<Entry> entries)
        {
            IInverter inverter = registration.Inverter;
            if (inverter.Port == null || inverter.Protocol == null ||
                inverter.Status == InverterStatus.Disconnected || inverter.Status == InverterStatus.Failure)
            {
                registration.Connect();
            }

            List<Entry> failed = new List<Entry>();
            List<Entry> sent = new List<Entry>();
            List<IInverter> devices = new List<IInverter>();
            foreach (Entry entry in entries)
            {
                try
                {
                    entry.Inverter.UpdateSetting(entry.Setting.ID, ConvertValue(entry.Value, entry.Setting.DataType));
                    sent.Add(entry);
                    if (!devices.Contains(entry.Inverter))
                    {
                        devices.Add(entry.Inverter);
                    }
                }
                catch (Exception)
                {
                    failed.Add(entry);
                }
            }

            foreach (IInverter device in devices)
            {
                device.StoreSettings();
            }

            // The protocol clears the mark of each value its device accepted.
            foreach (Entry entry in sent)
            {
                InverterSettingValue value = entry.Inverter.GetSettingValueSetting(entry.Setting.ID);
                if (value == null || value.IsUpdated)
                {
                    failed.Add(entry);
                }
            }
            return failed;
        }

        /// <summary>
        /// The value as the setting's type, e.g. a number saved as Int32 for a Byte setting.
        /// </summary>
        private static object ConvertValue(object value, Type dataType)
        {
            if (dataType == null || value == null || dataType.IsInstanceOfType(value) || !(value is IConvertible))
            {
                return value;
            }
            return Convert.ChangeType(value, dataType);
        }

        private static string FormatValue(Entry entry)
        {
            if (entry.Value == null)
            {
                return string.Empty;
            }
            if (entry.Setting != null && entry.Setting.Options.Count > 0)
            {
                try
                {
                    foreach (InverterSettingOption option in entry.Setting.Options)
                    {
                        if (option.IsValueEqual(entry.Value))
                        {
                            string text = option.Resources.GetTextByCurrentCulture(option.ID);
                            return string.Format("{0} ({1})", string.IsNullOrEmpty(text) ? option.ID : text, entry.Value);
                        }
                    }
                }
                catch (Exception)
                {
                    // An option whose value does not parse as the saved value's type names none.
                }
            }
            return entry.Value.ToString();
        }

        private void ShowFile(string fileName)
        {
            this.LV_Settings.BeginUpdate();
            this.LV_Settings.Items.Clear();
            try
            {
                InverterGroupSnapshot snapshots;
                List<Entry> entries = ReadFile(this.registration.Inverter, fileName, out snapshots);
                bool sameType = IsSameType(this.registration.Inverter, snapshots);
                bool isGroup = this.registration.Inverter is IInverterGroup;

                if (snapshots.Count == 0)
                {
                    this.LBL_FileInfo.Text = "The file holds no settings.";
                    this.LBL_FileInfo.ForeColor = Color.Red;
                }
                else
                {
                    InverterSnapshot first = snapshots[0];
                    this.LBL_FileInfo.Text = string.Format("Saved {0} from part number {1}, type {2}, variant {3}, address {4}.",
                        first.Timestamp, first.PartNumber, first.Type, first.Variant, first.Address);
                    this.LBL_FileInfo.ForeColor = SystemColors.ControlText;
                    if (!sameType)
                    {
                        this.LBL_FileInfo.Text += " It comes from an inverter of another type; check the settings to write.";
                        this.LBL_FileInfo.ForeColor = Color.Red;
                    }
                }

                foreach (Entry entry in entries)
                {
                    string title = entry.Setting != null && !string.IsNullOrEmpty(entry.Setting.Title) ? entry.Setting.Title : entry.SettingID;
                    ListViewItem item = new ListViewItem(title) { Tag = entry };
                    item.SubItems.Add(FormatValue(entry));
                    item.SubItems.Add(isGroup ? entry.Inverter.Identification.Address.ToString() : entry.SettingID);
                    if (!entry.IsWritable)
                    {
                        item.ForeColor = SystemColors.GrayText;
                        item.SubItems.Add(entry.Setting == null ? "not supported" : "not writable");
                    }
                    else
                    {
                        item.SubItems.Add(string.Empty);
                        item.Checked = sameType;
                    }
                    this.LV_Settings.Items.Add(item);
                }
            }
            catch (Exception exception)
            {
                this.LBL_FileInfo.Text = "The file could not be read: " + exception.Message;
                this.LBL_FileInfo.ForeColor = Color.Red;
            }
            finally
            {
                this.LV_Settings.EndUpdate();
            }
            UpdateButtons();
        }

        #endregion

        #region Events

        private void B_Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = SettingsSaveForm.FileFilter;
                dialog.CheckFileExists = true;
                string current = this.TB_File.Text.Trim();
                string directory = current.Length > 0 ? Path.GetDirectoryName(current) : SettingsSaveForm.GetSettingsDirectory();
                if (Directory.Exists(directory))
                {
                    dialog.InitialDirectory = directory;
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.TB_File.Text = dialog.FileName;
                    ShowFile(dialog.FileName);
                }
            }
        }

        private void TB_File_KeyDown(object sender, KeyEventArgs e)
        {
            // A file name typed in is read on Enter.
            if (e.KeyCode == Keys.Enter && File.Exists(this.TB_File.Text.Trim()))
            {
                ShowFile(this.TB_File.Text.Trim());
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        private void B_Write_Click(object sender, EventArgs e)
        {
            List<Entry> entries = new List<Entry>();
            foreach (ListViewItem item in this.LV_Settings.CheckedItems)
            {
                Entry entry = (Entry)item.Tag;
                if (entry.IsWritable)
                {
                    entries.Add(entry);
                }
            }

            this.Cursor = Cursors.WaitCursor;
            List<Entry> failed;
            try
            {
                failed = Write(this.registration, entries);
            }
            catch (Exception exception)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(this, "The settings could not be written: " + exception.Message, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Cursor = Cursors.Default;

            if (failed.Count > 0)
            {
                List<string> names = failed.ConvertAll(entry => entry.SettingID);
                MessageBox.Show(this, "The inverter did not accept: " + string.Join(", ", names.ToArray()), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (this.CB_StoreToEeprom.Checked)
            {
                using (UpdateEepRomForm form = new UpdateEepRomForm())
                {
                    form.ShowDialog(this.registration);
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        private void LV_Settings_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Values that cannot be written stay unchosen.
            Entry entry = this.LV_Settings.Items[e.Index].Tag as Entry;
            if (entry != null && !entry.IsWritable)
            {
                e.NewValue = CheckState.Unchecked;
            }
        }

        private void LV_Settings_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            this.B_Write.Enabled = this.LV_Settings.CheckedItems.Count > 0;
        }

        #endregion
    }
}
