using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.BinaryParser;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.MeasurementRecorders;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Converts the binary data files (.bin) an inverter records into .dat files: BinFile splits a
    /// file into records, RecordToSettingCollectionTransformer decodes each record with the setting
    /// definitions of the inverter type chosen, and DatFilePrinter writes the rows, one file per
    /// day, named "yyyyMMdd_name.dat" after the .bin file.
    /// </summary>
    public partial class BinToDatConverterForm : Form
    {
        public BinToDatConverterForm()
        {
            InitializeComponent();
            this.TB_Output.Text = DatFileRecorder.DatFileDirectory;
            DisplayInverterTypes();
        }

        #region Conversion

        /// <summary>
        /// Converts one .bin file with the setting definitions of the inverter and returns the .dat
        /// files written. Throws when the file cannot be read or holds no time column.
        /// </summary>
        public static List<string> Convert(string binFileName, IInverter inverter, string directory)
        {
            BinFile binFile;
            using (FileStream stream = File.OpenRead(binFileName))
            {
                binFile = new BinFile(stream);
            }

            // The protocol of the inverter describes how the fields are read.
            if (Context.Get<IProtocolManager>().FindBestProtocol(null, inverter.Identification) == null)
            {
                throw new InvalidOperationException(string.Format("No protocol decodes the data of {0}; choose the inverter type of the file.", inverter.Type.ID));
            }
            RecordToSettingCollectionTransformer transformer = new RecordToSettingCollectionTransformer(binFile, inverter);
            List<InverterSettingValueDictionary> rows = new List<InverterSettingValueDictionary>();
            for (int i = 0; i < binFile.GetNumberOfRecord(); i++)
            {
                InverterSettingValueDictionary row = transformer.GetNextRecordAsSettingsCollection();
                // DatFilePrinter orders the rows by this time and names the files by the date.
                if (!row.ContainsKey("GlobalData_Time"))
                {
                    throw new InvalidDataException(string.Format("The records of '{0}' hold no time the settings of {1} describe.",
                        Path.GetFileName(binFileName), inverter.Type.ID));
                }
                rows.Add(row);
            }

            Directory.CreateDirectory(directory);
            string name = Path.GetFileNameWithoutExtension(binFileName);
            string[] before = Directory.GetFiles(directory, "*_" + name + "*.dat");
            new DatFilePrinter().CreateDatFile(Path.Combine(directory, name + ".dat"), rows, inverter);

            List<string> written = new List<string>();
            foreach (string file in Directory.GetFiles(directory, "*_" + name + "*.dat"))
            {
                if (Array.IndexOf(before, file) < 0)
                {
                    written.Add(file);
                }
            }
            written.Sort(StringComparer.Ordinal);
            return written;
        }

        /// <summary>
        /// An inverter object of the type and variant, only for its setting definitions: it has no
        /// port and is never connected.
        /// </summary>
        public static IInverter CreateInverter(IInverterType type, int variant)
        {
            string name;
            return type.CreateInverterInstance(new InverterIdentification
            {
                Variant = variant,
                Description = type.VariantNameAssignments != null && type.VariantNameAssignments.TryGetValue(variant, out name) ? name : type.ID,
                AcFirmwareRevision = new Version(0, 0, 0, 0)
            });
        }

        #endregion

        #region Inverter types

        private class TypeItem
        {
            public IInverterType Type;
            public int Variant;
            public string Name;

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// One entry per variant the inverter types name; the irradiation sensor records no .bin
        /// files.
        /// </summary>
        private void DisplayInverterTypes()
        {
            List<TypeItem> items = new List<TypeItem>();
            IInverterManager manager = Context.Get<IInverterManager>();
            if (manager != null)
            {
                foreach (IInverterType type in manager.LoadInverterTypes())
                {
                    if (type.ID == DatFileRecorder.SensorPartNumber)
                    {
                        continue;
                    }
                    if (type.VariantNameAssignments == null || type.VariantNameAssignments.Count == 0)
                    {
                        items.Add(new TypeItem { Type = type, Variant = 0, Name = type.ID });
                        continue;
                    }
                    foreach (KeyValuePair<int, string> variant in type.VariantNameAssignments)
                    {
                        items.Add(new TypeItem { Type = type, Variant = variant.Key, Name = string.Format("{0} (variant {1})", variant.Value, variant.Key) });
                    }
                }
            }
            items.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase));
            this.CB_Type.Items.Clear();
            this.CB_Type.Items.AddRange(items.ToArray());
            if (this.CB_Type.Items.Count > 0)
            {
                this.CB_Type.SelectedIndex = 0;
            }
        }

        #endregion

        #region Events

        private void B_Add_Click(object sender, EventArgs e)
        {
            if (this.OFD_BinFiles.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string file in this.OFD_BinFiles.FileNames)
                {
                    if (!this.LB_Files.Items.Contains(file))
                    {
                        this.LB_Files.Items.Add(file);
                    }
                }
            }
            UpdateControls();
        }

        private void B_Remove_Click(object sender, EventArgs e)
        {
            while (this.LB_Files.SelectedItems.Count > 0)
            {
                this.LB_Files.Items.Remove(this.LB_Files.SelectedItems[0]);
            }
            UpdateControls();
        }

        private void B_Browse_Click(object sender, EventArgs e)
        {
            this.FBD_Output.SelectedPath = this.TB_Output.Text;
            if (this.FBD_Output.ShowDialog(this) == DialogResult.OK)
            {
                this.TB_Output.Text = this.FBD_Output.SelectedPath;
            }
        }

        private void LB_Files_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            this.B_Remove.Enabled = this.LB_Files.SelectedItems.Count > 0;
            this.B_Convert.Enabled = this.LB_Files.Items.Count > 0 && this.CB_Type.SelectedItem != null;
        }

        /// <summary>
        /// Converts every file of the list; a file that fails is reported and the others are still
        /// converted.
        /// </summary>
        private void B_Convert_Click(object sender, EventArgs e)
        {
            TypeItem item = (TypeItem)this.CB_Type.SelectedItem;
            string directory = this.TB_Output.Text.Trim();
            this.TB_Log.Clear();
            Cursor = Cursors.WaitCursor;
            try
            {
                IInverter inverter = CreateInverter(item.Type, item.Variant);
                foreach (string file in this.LB_Files.Items)
                {
                    try
                    {
                        List<string> written = Convert(file, inverter, directory);
                        Log(string.Format("{0}: {1}", Path.GetFileName(file),
                            written.Count == 0 ? "no file written (the .dat file exists already)" : string.Join(", ", written.ConvertAll(Path.GetFileName).ToArray())));
                    }
                    catch (Exception exception)
                    {
                        Log(string.Format("{0}: {1}", Path.GetFileName(file), exception.Message));
                    }
                }
            }
            catch (Exception exception)
            {
                Log(exception.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void Log(string line)
        {
            this.TB_Log.AppendText(line + Environment.NewLine);
        }

        #endregion
    }
}
