using System;
using System.Collections.Generic;
using System.IO;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Snapshot
{
    /// <summary>
    /// What is the purpose of this class?
    /// The class is a wrapper to read the configuration and a macro amount of measurement data
    /// from the serial port and to translate them into a so called idiot list (aka csv file)
    /// </summary>
    public class Snapshot
    {
        private readonly IInverter inverter;
        private InverterSettingValueCollection settingValues;

        public string Settings { get; set; }

        public DateTime RecordingDate { get; private set; }

        public Snapshot(IInverter inverter)
        {
            this.inverter = inverter;
        }

        /// <summary>
        /// take a one-time snapshot of the inverter information instead of a permanent logging
        /// you get the permanent logging in the form of a csv-file
        /// 
        /// Usage Scenario:
        /// user starts functionality, confirms ok-button
        /// method TakeSnapshot is called
        /// while performing the reading, popup goes black
        /// after reading is finished, insert csv-file into popup
        /// restore display to original state
        /// user can check the information by clicking on csv line 
        /// was redundant, since MS Excel suffices widely to open and view csv file
        /// 
        /// user can load csv file into application  maybe even multiple files
        /// user can compare and contrast between two different readouts off the inverter
        /// 
        /// </summary>
        /// <returns></returns>
        public bool TakeSnapshot()
        {
            // Set before reading starts, so the time written to the CSV marks when the readout
            // began.
            RecordingDate = DateTime.Now; // capture the time, when the read out starts still includes S2B communication dump following

            bool successfulSnapshot = false;
            // Cleared on every call, so a failed snapshot leaves an empty list behind.
            settingValues = new InverterSettingValueCollection();
            // With no inverter or no Settings the method returns false without reading anything.
            if (inverter != null && !String.IsNullOrEmpty(Settings))
            {
                try
                {
                    settingValues.AddRange(inverter.Type.TakeSnapshot(inverter, Settings));
                    successfulSnapshot = true;
                }
                catch (Exception)
                {
                    successfulSnapshot = false;
                }     
            }
            return successfulSnapshot;
        }

        public void CreateCsvFile(String filename)
        {
            // Overwrites an existing file; the writer is closed even if header or body throws, and
            // the header needs a non-null inverter.
            using (TextWriter csv = File.CreateText(filename))
            {
                CreateCsvHeader(csv);
                CreateCsvBody(csv);
                csv.Flush();
                csv.Close();
            }
        }

        private void CreateCsvHeader(TextWriter csv)
        {
            csv.WriteLine("Recording Time:" + ";" + RecordingDate);
            csv.WriteLine();
            csv.WriteLine("Inverter Information");
            csv.WriteLine("Description: " + ";" + inverter.Identification.Description);
            csv.WriteLine("Partnumer: " + ";" + inverter.Identification.PartNumber);
            csv.WriteLine("RS485 ID: " + ";" + inverter.Identification.Address);
            csv.WriteLine("AC Firmware Revision: " + ";" + inverter.Identification.AcFirmwareRevision);
            csv.WriteLine("Variant: " + ";" + inverter.Identification.Variant);
            csv.WriteLine("Type: " + ";" + inverter.Identification.Type);
            csv.WriteLine();
        }

        private void CreateCsvBody(TextWriter csv)
        {
            csv.WriteLine("Inverter Values");
            foreach (var s in settingValues)
            {
                string nameOfInverterValue = (!String.IsNullOrEmpty(s.Setting.Title)) ? s.Setting.Title : s.Setting.ID;
                string valueOfInverterValue = String.Empty;
                try
                {
                    // The format is chosen by title text, so a title containing "Time" is cast to
                    // DateTime and anything that cannot be cast is written as "---".
                    if (nameOfInverterValue.Contains("Time"))
                    {
                        DateTime dt = (DateTime)s.Value;
                        valueOfInverterValue = dt.ToString("HH:mm:ss");
                    }
                    else if (nameOfInverterValue.Contains("Date"))
                    {
                        valueOfInverterValue = ((DateTime)s.Value).ToString("dd.MM.yyyy");
                    }
                    else
                    {
                        valueOfInverterValue = s.Value.ToString();
                    }
                }
                catch
                {
                    valueOfInverterValue = "---";
                }
                // Semicolons separate the columns, so a title or value that contains one shifts
                // the columns in the file.
                csv.WriteLine(nameOfInverterValue + ":" + ";" + valueOfInverterValue);
            }
        }
    }
}
