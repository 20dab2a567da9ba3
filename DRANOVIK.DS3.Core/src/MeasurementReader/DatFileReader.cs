/*
 * Loads a tab-separated measurement file from the user's documents folder into a DataTable of
 * double columns. createDataTable copies the .dat file to a .tmp file, reads that copy through the
 * shared Reader and deletes the copy afterwards. createTableDesing must run first: it consumes the
 * lines up to the first empty line as column names, and fillTable then continues from that reader
 * position and reads the rest as rows.
 */
using System;
using System.Data;
using System.IO;
using System.Globalization;

namespace DRANOVIK.DS3.Core.MeasurementReader
{
    public class DatFileReader : IMeasurementReader
    {
        public string source { get; set; }
        StreamReader Reader;
        public DataTable Table { get; set; }

        public bool createDataTable()
        {
            string EnvPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string MyPath = Path.Combine(EnvPath, "SolarInverter Monitoring\\datfiles");
            string CompleteSource = string.Format("{0}\\{1}.dat", MyPath, source);
            if(File.Exists(CompleteSource))
            {
                string DesiredPath = string.Format("{0}\\{1}.tmp", MyPath, source);
                File.Copy(CompleteSource, DesiredPath, true);
                Reader = new StreamReader(DesiredPath);
                if (Reader.BaseStream.Length > 0)
                {
                    this.Table = new DataTable(source);
                    try
                    {
                        this.createTableDesing();
                        this.fillTable();
                    }
                    catch
                    {
                        Reader.Close();
                        File.Delete(DesiredPath);
                        throw;
                    }

                    //Kein Zugriff auf QuellDatei
                    Reader.Close();

                    File.Delete(DesiredPath);
                    return true;
                }
                else
                {
                    //Kein Zugriff auf QuellDatei
                    Reader.Close();

                    File.Delete(DesiredPath);
                }
            }
            return false;
        }

        private void createTableDesing()
        {
            string firstLine = this.Reader.ReadLine();
             while (!string.IsNullOrEmpty(firstLine))
             {
                 // Each name line becomes one double column, and a repeated name makes DataTable
                 // throw a DuplicateNameException.
                 DataColumn currentColumn = new DataColumn(firstLine);
                 currentColumn.DataType = System.Type.GetType("System.Double");
                this.Table.Columns.Add(currentColumn);
                firstLine = this.Reader.ReadLine();
             }           
        }

        private void fillTable()
        {
            string current = this.Reader.ReadLine();
            while (current != null)
            {
                DataRow newRow = this.Table.NewRow();
                string[] currentValue = current.Split("\t".ToCharArray());
                // Lines whose field count differs from the column count, such as blank or
                // shortened lines, are skipped without error.
                if (currentValue.GetLength(0) == this.Table.Columns.Count)
                {
                    for (int i = 0; i < this.Table.Columns.Count; i++)
                    {
                        if (i == 0)
                        {
                            // The first field is HH:MM:SS turned into seconds, so "01:02:03"
                            // becomes 3723; the other fields are parsed with en-US rules, so the
                            // decimal separator is a dot.
                            string[] time = currentValue[0].Split(":".ToCharArray());
                            TimeSpan HourMinSec = new TimeSpan(Convert.ToInt16(time[0]), Convert.ToInt16(time[1]), Convert.ToInt16(time[2]));
                            newRow[this.Table.Columns[i].ColumnName] = HourMinSec.TotalSeconds;
                        }
                        else
                        {
                            newRow[this.Table.Columns[i].ColumnName] = Convert.ToDouble(currentValue[i], CultureInfo.GetCultureInfo("en-us"));
                        }
                    }
                    this.Table.Rows.Add(newRow);
                }
                current = Reader.ReadLine();
            }
        }
    }
}
