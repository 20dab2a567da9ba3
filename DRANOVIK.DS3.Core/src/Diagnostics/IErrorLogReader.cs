namespace DRANOVIK.DS3.Core.Diagnostics
{
    /// <summary>
    /// Provides facilities for reading an error log file.
    /// </summary>
    public interface IErrorLogReader
    {
        /// <summary>
        /// Reads an error log instance at a specified index.
        /// </summary>
        /// <param name="index">One based index.</param>
        /// <returns>An error log instance or null when not found.</returns>
        ErrorLogLine Read(ushort index);
    }
}
