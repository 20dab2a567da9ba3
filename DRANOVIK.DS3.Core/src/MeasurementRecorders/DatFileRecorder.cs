using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DRANOVIK.DS3.Core.BinaryParser;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.MeasurementRecorders
{
    /// <summary>
    /// Records the values of a recording set (such as "supportRecord") of each inverter every
    /// Interval seconds, and writes them as .dat files through DatFilePrinter when the recording
    /// stops, into the folder DatFileReader reads from. An irradiation sensor in Inverters (part
    /// number "SolarSensor", as the client adds it last) gets no file of its own: its reading is
    /// added as a column to the rows of every inverter.
    /// </summary>
    public class DatFileRecorder : IMeasurementRecorder
    {
        #region Fields

        public const string SensorPartNumber = "SolarSensor";
        private const string DateID = "GlobalData_Date";
        private const string TimeID = "GlobalData_Time";

        private readonly object syncRoot = new object();
        private readonly Dictionary<IInverter, List<InverterSettingValueDictionary>> measurements =
            new Dictionary<IInverter, List<InverterSettingValueDictionary>>();
        private readonly List<IInverter> sensors = new List<IInverter>();
        private Timer timer;
        private DateTime started;

        #endregion

        public DatFileRecorder()
        {
            Inverters = new InverterCollection();
            Interval = 1;
            Directory = DatFileDirectory;
        }

        #region Public Properties

        /// <summary>
        /// Gets/Sets the recording set whose settings are recorded.
        /// </summary>
        public string Settings { get; set; }

        /// <inheritdoc/>
        public InverterCollection Inverters { get; private set; }

        /// <inheritdoc/>
        public int Interval { get; set; }

        /// <inheritdoc/>
        public bool IsRecording { get; private set; }

        /// <summary>
        /// The folder this recorder writes to; DatFileDirectory unless set.
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// The files written by the last StopRecording.
        /// </summary>
        public List<string> WrittenFiles { get; private set; } = new List<string>();

        /// <summary>
        /// The folder the .dat files are written to.
        /// </summary>
        public static string DatFileDirectory
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SolarInverter Monitoring"), "datfiles");
            }
        }

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public void StartRecording()
        {
            lock (syncRoot)
            {
                if (IsRecording)
                {
                    return;
                }
                measurements.Clear();
                sensors.Clear();
                foreach (IInverter inverter in Inverters)
                {
                    if (IsSensor(inverter))
                    {
                        sensors.Add(inverter);
                    }
                    else
                    {
                        measurements[inverter] = new List<InverterSettingValueDictionary>();
                    }
                }
                started = DateTime.Now;
                IsRecording = true;
                // The program ends with Environment.Exit, which raises ProcessExit: what was
                // recorded so far is written then.
                AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
                // One round at a time: the next is scheduled when a round has ended, so slow reads
                // stretch the interval instead of piling up rounds.
                timer = new Timer(Record, null, 0, Timeout.Infinite);
            }
        }

        /// <inheritdoc/>
        public void StopRecording()
        {
            lock (syncRoot)
            {
                if (!IsRecording)
                {
                    return;
                }
                IsRecording = false;
                timer.Dispose();
                timer = null;
                AppDomain.CurrentDomain.ProcessExit -= OnProcessExit;
                WriteDatFiles();
                measurements.Clear();
            }
        }

        public void Dispose()
        {
            StopRecording();
        }

        #endregion

        private static bool IsSensor(IInverter inverter)
        {
            return inverter.Identification != null && inverter.Identification.PartNumber == SensorPartNumber;
        }

        private void OnProcessExit(object sender, EventArgs e)
        {
            StopRecording();
        }

        /// <summary>
        /// One file per inverter with rows; its name holds part number, address and the start time,
        /// as DatFilePrinter writes no file whose name exists already. A file that fails is left
        /// out, the others are still written.
        /// </summary>
        private void WriteDatFiles()
        {
            WrittenFiles = new List<string>();
            System.IO.Directory.CreateDirectory(Directory);
            foreach (KeyValuePair<IInverter, List<InverterSettingValueDictionary>> recorded in measurements)
            {
                if (recorded.Value.Count == 0)
                {
                    continue;
                }
                string name = string.Format("{0}_{1}_{2:HHmmss}", recorded.Key.Identification.PartNumber,
                    recorded.Key.Identification.Address, started);
                foreach (char invalid in Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(invalid, '_');
                }
                string[] before = System.IO.Directory.GetFiles(Directory, "*_" + name + "*.dat");
                try
                {
                    new DatFilePrinter().CreateDatFile(Path.Combine(Directory, name + ".dat"), recorded.Value, recorded.Key);
                }
                catch (Exception)
                {
                }
                foreach (string file in System.IO.Directory.GetFiles(Directory, "*_" + name + "*.dat"))
                {
                    if (Array.IndexOf(before, file) < 0)
                    {
                        WrittenFiles.Add(file);
                    }
                }
            }
        }

        /// <summary>
        /// Takes one measurement of each inverter. A row whose read failed is left out; a set
        /// without date and time gets the computer's clock, which the .dat rows need.
        /// </summary>
        private void Record(object state)
        {
            lock (syncRoot)
            {
                if (!IsRecording)
                {
                    return;
                }
                DateTime round = DateTime.Now;
                List<InverterSettingValue> sensorValues = new List<InverterSettingValue>();
                foreach (IInverter sensor in sensors)
                {
                    try
                    {
                        sensorValues.AddRange(Collect(sensor));
                    }
                    catch (Exception)
                    {
                    }
                }

                foreach (KeyValuePair<IInverter, List<InverterSettingValueDictionary>> recorded in measurements)
                {
                    try
                    {
                        InverterSettingValueDictionary values = new InverterSettingValueDictionary();
                        foreach (InverterSettingValue value in Collect(recorded.Key))
                        {
                            values[value.Setting.ID] = value;
                        }
                        if (recorded.Key.Status == InverterStatus.Failure || !AddClock(values, round))
                        {
                            continue;
                        }
                        foreach (InverterSettingValue value in sensorValues)
                        {
                            values[values.ContainsKey(value.Setting.ID) ? value.Setting.ID + "_" + values.Count : value.Setting.ID] = value;
                        }
                        recorded.Value.Add(values);
                    }
                    catch (Exception)
                    {
                    }
                }

                int wait = Math.Max(0, Interval * 1000 - (int)(DateTime.Now - round).TotalMilliseconds);
                timer.Change(wait, Timeout.Infinite);
            }
        }

        private InverterSettingValueCollection Collect(IInverter inverter)
        {
            return inverter.Type.CollectMeasurements(inverter, Settings);
        }

        /// <summary>
        /// False when the set holds a time that was not read; adds the clock when it holds none.
        /// </summary>
        private static bool AddClock(InverterSettingValueDictionary values, DateTime now)
        {
            if (!values.ContainsKey(TimeID))
            {
                values[DateID] = new InverterSettingValue(new InverterSetting { ID = DateID, DataType = typeof(DateTime) }, now.Date);
                values[TimeID] = new InverterSettingValue(new InverterSetting { ID = TimeID, DataType = typeof(DateTime) }, new DateTime(2020, 1, 1).Add(now.TimeOfDay));
                return true;
            }
            // Times read carry the date 1 January 2020; an earlier time was not read.
            object time = values[TimeID].Value;
            return time is DateTime && (DateTime)time >= new DateTime(2020, 1, 1);
        }
    }
}
