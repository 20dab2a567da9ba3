using System.Data;
using System.Drawing.Imaging;



namespace DRANOVIK.DS3.Core.MeasurementReader
{
    /// <summary>
    /// Fills a DataTable from the measurement source.
    /// </summary>
    public interface IMeasurementReader
    {
        string source
        {
            get;
            set;
        }

        /// <summary>
        /// True when the table was created.
        /// </summary>
        bool createDataTable();

        DataTable Table
        {
            get;
            set;
        }
    }
}
