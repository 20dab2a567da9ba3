/*
 * Cuts a data table down to its recent rows and reduces a table to one string per column.
 * SelectLastXSeconds copies the column schema and keeps the rows whose "TS" timestamp is no older
 * than the given number of seconds before the local current time. generateMeanValues then averages
 * DateTime and int columns, ORs byte columns, and takes string and Version columns from the first
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DRANOVIK.DS3.Core.Monitoring
{
    public class MeanValuesCalculator
    {
        /// <summary>
        /// The table needs a DateTime column named TS; rows stamped in the future are kept as well.
        /// </summary>
        public DataTable SelectLastXSeconds(int seconds, DataTable table)
        {
            DataTable selectedData = new DataTable("selectedData");

            foreach (DataColumn col in table.Columns)
            {

                selectedData.Columns.Add(col.ColumnName, col.DataType);
            }

            TimeSpan ts = new TimeSpan(0, 0, seconds);
            DateTime dt = DateTime.Now - ts;


            foreach (DataRow row in table.Rows)
            {
                if ((DateTime)row["TS"] >= dt)
                {
                    selectedData.ImportRow(row);
                }
            }

            return selectedData;
        }

        public Dictionary<string, string> generateMeanValues(DataTable table)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // An empty table yields an empty dictionary, which also keeps the divisions by cnt
            // below from ever seeing zero.
            if (table.Rows.Count > 0)
            {
                foreach (DataColumn col in table.Columns)
                {
                    int cnt = 0;
                    // Columns of any other type, such as double, get no entry in the result.
                    if (col.DataType == typeof(DateTime))
                    {
                        long newVal = 0;
                        decimal tickSum = 0;
                        foreach (DataRow row in table.Rows)
                        {
                            tickSum += ((DateTime)row[col.ColumnName]).Ticks;
                            cnt++;
                        }
                        // Averages ticks, e.g. 10:00:00 and 10:00:10 give 10:00:05; the sum is a
                        // decimal so that many tick values fit in it.
                        newVal = (long)(tickSum / cnt);
                        dic.Add(col.ColumnName, new DateTime(newVal).ToString());
                    }
                    else if (col.DataType == typeof(string))
                    {
                        dic.Add(col.ColumnName, table.Rows[0][col.ColumnName].ToString());
                    }
                    else if (col.DataType == typeof(Version))
                    {
                        dic.Add(col.ColumnName, table.Rows[0][col.ColumnName].ToString());
                    }
                    else if (col.DataType == typeof(int))
                    {
                        long newVal = 0;
                        foreach (DataRow row in table.Rows)
                        {

                            newVal += Convert.ToInt64(row[col.ColumnName]);
                            cnt++;
                        }
                        // Integer division truncates toward zero: values 3 and 4 give 3, and -3
                        // and -4 give -3.
                        newVal = newVal / cnt;
                        dic.Add(col.ColumnName, newVal.ToString());
                    }
                    else if (col.DataType == typeof(byte))
                    {
                        // Bytes are combined by bitwise OR, so 0x01 and 0x04 give 5, and a bit set
                        // in any row stays set.
                        byte newVal = 0;
                        foreach (DataRow row in table.Rows)
                        {
                            newVal |= Convert.ToByte(row[col.ColumnName]);
                        }
                        dic.Add(col.ColumnName, newVal.ToString());
                    }

                }
            }

            return dic;
        }

    }
}
