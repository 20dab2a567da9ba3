using System;
using System.Data;

namespace DRANOVIK.DS3.Core.MeasurementPlotter
{
	/// <summary>
	/// Downsamples a measurement table by averaging rows into buckets about 300 units wide,
	/// measured on the first column.
	/// </summary>
	public class Averager
	{
		#region Methods

        /// <summary>
        /// Column 0 holds the time. Every cell must convert to double. Result columns are created
        /// without a type, and an empty table throws at Rows[0].
        /// </summary>
        public DataTable shrinkTable(DataTable measurementTable)
        {
            DataTable result = new DataTable(measurementTable.TableName);
            foreach (DataColumn col in measurementTable.Columns)
            {
                result.Columns.Add(col.ColumnName);
            }
            int averageSampleRate = 300;
            double tempTime = Convert.ToDouble(measurementTable.Rows[0].ItemArray[0]);
            DataRow tempRow = result.NewRow();
            int tempCounter = 0;
            int counter = 0;
            foreach (DataRow tempR in measurementTable.Rows)
            {
                counter++;
                object[] a = tempR.ItemArray;
                int i = 0;
                foreach (object o in a)
                {
                    double val = Convert.ToDouble(o);
                    if (tempRow[i] != DBNull.Value)
                    {
                        val += Convert.ToDouble(tempRow[i]);
                    }
                    tempRow[i] = val;

                    i++;
                }
                tempCounter++;

                // A bucket closes on the first row more than 300 past the bucket start, and that
                // row is part of the bucket. Example: start 0, rows at 0, 100 and 301 give one row
                // with time 133.67. The last row always closes the bucket.
                if (Convert.ToDouble(a[0]) > tempTime + averageSampleRate || counter == measurementTable.Rows.Count)
                {
                    for (int j = 0; j < tempRow.ItemArray.GetLength(0); j++)
                    {
                        tempRow[j] = Convert.ToDouble(tempRow[j])/tempCounter;                        
                    }
                    result.Rows.Add(tempRow);
                    // The next bucket starts at the time of the row that closed this one,
                    // rounded to an integer.
                    tempTime = Convert.ToInt32(Convert.ToDouble(a[0]));
                    tempRow = result.NewRow();
                    tempCounter = 0;
                }
            }
            return result;
        }
        #endregion
	}
}
