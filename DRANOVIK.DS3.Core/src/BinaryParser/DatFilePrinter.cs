/*
 * Exports a list of setting-value snapshots as one or more dated text files. CreateDatFile builds
 * each file's text in a MemoryStream through the shared fileContent writer. CreateHeader writes
 * the inverter's identification, CreateLegend writes the column names, and CreateData writes the
 * rows, removes the snapshots it used and sets timeStampForFileName. The loop repeats on the
 * remaining snapshots until none are left and names each file from that timestamp.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using DRANOVIK.DS3.Core.Inverters;
using System.Globalization;
using System.Windows.Forms;

namespace DRANOVIK.DS3.Core.BinaryParser
{
    public class DatFilePrinter
    {
        private TextWriter datFile;
        private StreamWriter fileContent;

        //[MemoryStream] for general Work, [TextWriter] to create File, [DateTime] to create Name
        private DateTime timeStampForFileName;
        public void CreateDatFile(string completeFileName, List<InverterSettingValueDictionary> allValues, IInverter inverter)
        {
                    // Counts the files that share one date. Because the previous date starts at
                    // DateTime(1, 1, 1), the first file never matches and gets no suffix.
                    int multiFileNumeration = 1;
                    DateTime previousTimeStampForName = new DateTime(1, 1, 1);
                    while (allValues.Count != 0)
                    {
                        MemoryStream currentLines = new MemoryStream();
                        this.fileContent = new StreamWriter(currentLines);
                        this.CreateHeader(inverter);
                        this.CreateLegend(allValues);
                        // CreateData must run before the name is built, because it sets
                        // timeStampForFileName and returns only the snapshots it did not write.
                        allValues = this.CreateData(allValues);
                           
                        //get the path, filename and timestampplus extension
                        string completeFileNamePart1 = Path.GetDirectoryName(completeFileName);
                        string completeFileNamePart2 = Path.GetFileNameWithoutExtension(completeFileName);
                        // Gives the date as the year, two-digit month and two-digit day, followed
                        // by an underscore. With completeFileName ending in log.dat, the first
                        // file of a date is <yyyyMMdd>_log.dat and later ones of the same date are
                        // <yyyyMMdd>_log_(1).dat, _(2) and so on; a new date resets the count.
                        string completeFileNamePart4 = string.Format("{2}{1:d2}{0:d2}_", this.timeStampForFileName.Day, this.timeStampForFileName.Month, this.timeStampForFileName.Year);
                        string completeFileNamePart5 = string.Empty;
                        if (previousTimeStampForName.Date == this.timeStampForFileName.Date)
                        {
                            completeFileNamePart5 = "_(" + multiFileNumeration.ToString(CultureInfo.InvariantCulture) + ")";
                            multiFileNumeration++;
                        }
                        else
                        {
                            multiFileNumeration = 1;
                        }

                        //combine all that to one file name called new complete FileName
                        string newCompleteFileName = completeFileNamePart4 + completeFileNamePart2 + completeFileNamePart5 + ".dat";
                        newCompleteFileName = Path.Combine(completeFileNamePart1, newCompleteFileName);

                        //create only File, if not exists //just Information - this should never happen, because datfiles are always new with new stdname
                        if (!File.Exists(newCompleteFileName))
                        {
                            this.datFile = File.CreateText(newCompleteFileName);
                            byte[] array = currentLines.ToArray();
                            // The StreamWriter encodes as UTF-8, but the bytes are read back as
                            // ASCII, so non-ASCII characters come out as '?'. TrimEnd drops the
                            // final line break. When a file of that name already exists, this
                            // chunk's text is not written.
                            string headLines = System.Text.Encoding.ASCII.GetString(array);
                            headLines = headLines.TrimEnd();
                            this.datFile.Write(headLines);
                            this.datFile.Close();
                        }
                        //lets see0 if it is the next day
                        previousTimeStampForName = this.timeStampForFileName;
                    }
                }

        //Creating the Header and with ProdInfo
        private void CreateHeader(IInverter inverter)
        {
            this.fileContent.WriteLine(inverter.Identification.Variant);
            this.fileContent.WriteLine("-------------------");
            this.fileContent.WriteLine(inverter.Identification.Description);
            this.fileContent.WriteLine("Serial Number: " + inverter.Identification.PartNumber);
            this.fileContent.WriteLine("RS485 ID: " + inverter.Identification.Address);
            this.fileContent.WriteLine("AC Firmware Revision: " + inverter.Identification.AcFirmwareRevision);
            this.fileContent.WriteLine("Variant: " + inverter.Identification.Variant);
            this.fileContent.WriteLine("Type: " + inverter.Identification.Type);
            this.fileContent.WriteLine("Port: " + "---");
            this.fileContent.WriteLine("Baudrate: " + "---");
            this.fileContent.WriteLine("-------------------");
            this.fileContent.Flush();    
        }

        //Method to Create the Lines with Values
        private void CreateLegend(List<InverterSettingValueDictionary> allValues)
        {
            fileContent.WriteLine("timestamp");
            // Column names come from the first snapshot only, with "timestamp" first and
            // DateTime-typed settings left out; a blank line ends the legend.
            foreach (KeyValuePair<string, InverterSettingValue> line in allValues[0])
            {
                if (line.Value.Setting.DataType != typeof(System.DateTime))
                {
                    fileContent.WriteLine(line.Key);
                }
            }
            fileContent.WriteLine();
            fileContent.Flush();
        }

        private List<InverterSettingValueDictionary> CreateData(List<InverterSettingValueDictionary> allValues)
        {
            // Each snapshot's GlobalData_Time is compared with the previous one's, and the first
            // snapshot is compared with the value set here. The first earlier time ends the scan,
            // and that snapshot and the ones after it stay in the list for the next file.
            DateTime test = DateTime.MinValue;
            int lastPossition = 0;
            foreach (InverterSettingValueDictionary timeValues in allValues)
            {
                DateTime currentTime = (System.DateTime)timeValues["GlobalData_Time"].Value;
                if (test > currentTime)
                {
                    break;
                }
                // Each row starts with the time as HH:mm:ss, followed by tab-separated values in
                // the order of each dictionary.
                string givenLine = currentTime.ToString("HH:mm:ss");
                foreach (KeyValuePair<string, InverterSettingValue> singleValue in timeValues)
                {
                    string tmpString = string.Empty;
                    if (singleValue.Value.Setting.DataType == typeof(System.DateTime))
                    {
                        // A DateTime setting adds no column. One whose ID contains "Date" supplies
                        // the file's date, and the last such setting in the chunk wins.
                        if (singleValue.Value.Setting.ID.Contains("Date"))
                        {
                            timeStampForFileName = (DateTime)singleValue.Value.Value;
                        }
                    }
                    else if (singleValue.Value.Setting.DataType != typeof(String))
                        {
                            try
                            {
                                tmpString = string.Format(CultureInfo.GetCultureInfo("en-us"), "{0:f2}", Convert.ToDouble(singleValue.Value.Value));
                                givenLine = givenLine + '\t' + tmpString;
                            }
                            catch
                            {
                                tmpString = singleValue.Value.Value.ToString();
                                givenLine = givenLine + '\t' + tmpString;
                            }
                        }
                }
                fileContent.WriteLine(givenLine);
                test = currentTime;
                lastPossition++;
            }
            // RemoveRange changes the list passed in by the caller, so it is empty once
            // CreateDatFile finishes.
            allValues.RemoveRange(0, lastPossition);
            GC.Collect();
            fileContent.Flush();
            return allValues;
        }
    }
}
