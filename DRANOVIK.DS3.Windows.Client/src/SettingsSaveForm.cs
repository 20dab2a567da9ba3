using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Management;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Saves the settings of an inverter into a settings file: the inverter manager reads the
    /// chosen settings from the device and writes them with the inverter's identification as a
    /// snapshot file (XML), which SettingsLoadForm writes back to this or another inverter of the
    /// same type. The settings offered are those the inverter type marks as saveable and the user
    /// may write; all are chosen at first. For a group (a rack or a module) every device in it is
    /// saved with all of its saveable settings.
    /// </summary>
    public partial class SettingsSaveForm : Form
    {
        public const string FileFilter = "Settings files (*.xml)|*.xml|All files (*.*)|*.*";

        private IInverterRegistration registration;

        public SettingsSaveForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog for the registration's inverter; on Save the file is written.
        /// </summary>
        /// <param name="registration">The inverter whose settings are saved.</param>
        /// <returns>OK when the file was written, otherwise Cancel.</returns>
        public DialogResult ShowDialog(IInverterRegistration registration)
        {
            if (registration == null || registration.Inverter == null)
            {
                return DialogResult.Cancel;
            }

            this.registration = registration;
            this.LBL_Inverter.Text = GetTitle(registration);

            this.CLB_Settings.Items.Clear();
            if (registration.Inverter is IInverterGroup)
            {
                this.CLB_Settings.Enabled = false;
                this.B_All.Enabled = this.B_None.Enabled = false;
                this.LBL_Settings.Text = "All saveable settings of every device in the group are saved.";
            }
            else
            {
                foreach (InverterSetting setting in GetSaveableSettings(registration.Inverter))
                {
                    this.CLB_Settings.Items.Add(new SettingItem(setting), true);
                }
            }

            this.TB_File.Text = Path.Combine(GetSettingsDirectory(), GetDefaultFileName(registration.Inverter));
            UpdateButtons();
            return ShowDialog();
        }

        #region Saving

        /// <summary>
        /// The settings of the inverter that a settings file holds: saveable and writable by the
        /// user's profile.
        /// </summary>
        public static InverterSettingCollection GetSaveableSettings(IInverter inverter)
        {
            InverterSettingCollection result = new InverterSettingCollection();
            foreach (InverterSetting setting in inverter.Type.GetSupportedSettings(inverter))
            {
                if (setting.IsSaveable)
                {
                    result.Add(setting);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the settings from the registration's inverter, connecting it when it has no
        /// connection, and writes them into the file.
        /// </summary>
        /// <param name="settings">The settings to save; null saves all saveable ones.</param>
        /// <returns>The IDs of the settings asked for that the file does not hold, because the
        /// inverter gave no value for them.</returns>
        public static List<string> Save(IInverterRegistration registration, InverterSettingCollection settings, string fileName)
        {
            IInverter inverter = registration.Inverter;
            if (inverter.Port == null || inverter.Protocol == null ||
                inverter.Status == InverterStatus.Disconnected || inverter.Status == InverterStatus.Failure)
            {
                registration.Connect();
            }

            string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            IInverterManager manager = Context.Get<IInverterManager>();
            manager.SaveSnapshotToFile(inverter, settings, fileName);

            List<string> missing = new List<string>();
            if (settings != null)
            {
                InverterGroupSnapshot saved = manager.LoadSnapshotsFromFile(inverter, fileName);
                foreach (InverterSetting setting in settings)
                {
                    if (saved.Count == 0 || !saved[0].Settings.ContainsID(setting.ID))
                    {
                        missing.Add(setting.ID);
                    }
                }
            }
            return missing;
        }

        /// <summary>
        /// The folder the settings files go to by default, in the program's documents folder.
        /// </summary>
        public static string GetSettingsDirectory()
        {
            return Path.Combine(ApplicationManagement.GetUserDocumentsDirectory(), "Settings");
        }

        /// <summary>
        /// "part number serial number date time.xml"; the time without colons, which file names
        /// on Windows may not hold.
        /// </summary>
        public static string GetDefaultFileName(IInverter inverter)
        {
            InverterIdentification identification = inverter.Identification;
            string name = identification != null
                ? string.Join(" ", new[] { identification.PartNumber, identification.ID }).Trim()
                : string.Empty;
            if (name.Length == 0)
            {
                name = "Settings";
            }
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }
            return name + " " + DateTime.Now.ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss") + ".xml";
        }

        internal static string GetTitle(IInverterRegistration registration)
        {
            InverterIdentification identification = registration.Identification ?? registration.Inverter.Identification;
            if (identification == null)
            {
                return registration.Title;
            }
            return string.Format("[{0}] {1}", identification.Address, identification.Description);
        }

        #endregion

        #region Events

        private void B_Save_Click(object sender, EventArgs e)
        {
            string fileName = this.TB_File.Text.Trim();
            InverterSettingCollection settings = null;
            if (!(this.registration.Inverter is IInverterGroup))
            {
                settings = new InverterSettingCollection();
                foreach (SettingItem item in this.CLB_Settings.CheckedItems)
                {
                    settings.Add(item.Setting);
                }
            }

            if (File.Exists(fileName) &&
                MessageBox.Show(this, string.Format("The file {0} exists already. Replace it?", fileName), this.Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            List<string> missing;
            try
            {
                missing = Save(this.registration, settings, fileName);
            }
            catch (Exception exception)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(this, "The settings could not be saved: " + exception.Message, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Cursor = Cursors.Default;
            if (missing.Count > 0)
            {
                MessageBox.Show(this, "The inverter gave no value for these settings, which the file does not hold: "
                    + string.Join(", ", missing.ToArray()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            this.DialogResult = DialogResult.OK;
        }

        private void B_Browse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = FileFilter;
                dialog.DefaultExt = "xml";
                string current = this.TB_File.Text.Trim();
                if (current.Length > 0)
                {
                    dialog.FileName = Path.GetFileName(current);
                    string directory = Path.GetDirectoryName(current);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                    dialog.InitialDirectory = directory;
                }
                // The dialog asks itself before a file is replaced; Save then asks no more.
                dialog.OverwritePrompt = false;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.TB_File.Text = dialog.FileName;
                }
            }
        }

        private void B_All_Click(object sender, EventArgs e)
        {
            SetAllChecked(true);
        }

        private void B_None_Click(object sender, EventArgs e)
        {
            SetAllChecked(false);
        }

        private void SetAllChecked(bool check)
        {
            for (int i = 0; i < this.CLB_Settings.Items.Count; i++)
            {
                this.CLB_Settings.SetItemChecked(i, check);
            }
        }

        private void CLB_Settings_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck comes before the check state changes; the buttons follow once it has.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(UpdateButtons));
            }
        }

        private void TB_File_TextChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Save needs a file name and, for a single inverter, at least one setting.
        /// </summary>
        private void UpdateButtons()
        {
            bool hasSettings = !this.CLB_Settings.Enabled || this.CLB_Settings.CheckedItems.Count > 0;
            this.B_Save.Enabled = this.TB_File.Text.Trim().Length > 0 && hasSettings;
        }

        #endregion

        /// <summary>
        /// A setting in the list, shown by its title and ID.
        /// </summary>
        private sealed class SettingItem
        {
            public SettingItem(InverterSetting setting)
            {
                Setting = setting;
            }

            public InverterSetting Setting { get; private set; }

            public override string ToString()
            {
                return string.IsNullOrEmpty(Setting.Title) ? Setting.ID : string.Format("{0} ({1})", Setting.Title, Setting.ID);
            }
        }
    }
}
