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
    /// stops, into the folder DatFileReader reads from.
    /// </summary>
    public class DatFileRecorder : IMeasurementRecorder
    {
        #region Fields

        private readonly Dictionary<IInverter, List<InverterSettingValueDictionary>> measurements =
            new Dictionary<IInverter, List<InverterSettingValueDictionary>>();
        private Timer timer;

        #endregion

        public DatFileRecorder()
        {
            Inverters = new InverterCollection();
            Interval = 1;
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
            lock (measurements)
            {
                measurements.Clear();
                foreach (IInverter inverter in Inverters)
                {
                    measurements[inverter] = new List<InverterSettingValueDictionary>();
                }
                IsRecording = true;
                timer = new Timer(Record, null, 0, Interval * 1000);
            }
        }

        /// <inheritdoc/>
        public void StopRecording()
        {
            lock (measurements)
            {
                if (!IsRecording)
                {
                    return;
                }
                IsRecording = false;
                timer.Dispose();

                Directory.CreateDirectory(DatFileDirectory);
                foreach (KeyValuePair<IInverter, List<InverterSettingValueDictionary>> recorded in measurements)
                {
                    if (recorded.Value.Count > 0)
                    {
                        string fileName = Path.Combine(DatFileDirectory, string.Format("{0}_{1}.dat",
                            recorded.Key.Identification.PartNumber, recorded.Key.Identification.Address));
                        new DatFilePrinter().CreateDatFile(fileName, recorded.Value, recorded.Key);
                    }
                }
                measurements.Clear();
            }
        }

        public void Dispose()
        {
            StopRecording();
        }

        #endregion

        /// <summary>
        /// Takes one measurement of each inverter. A failed read skips that inverter this time.
        /// </summary>
        private void Record(object state)
        {
            lock (measurements)
            {
                if (!IsRecording)
                {
                    return;
                }
                foreach (KeyValuePair<IInverter, List<InverterSettingValueDictionary>> recorded in measurements)
                {
                    try
                    {
                        InverterSettingValueDictionary values = new InverterSettingValueDictionary();
                        foreach (InverterSettingValue value in recorded.Key.Type.CollectMeasurements(recorded.Key, Settings))
                        {
                            values[value.Setting.ID] = value;
                        }
                        recorded.Value.Add(values);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
