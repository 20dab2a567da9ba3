namespace DRANOVIK.DS3.Core.Diagnostics
{
    /// <summary>
    /// This interface describes the minimum needs for actions the support diagnostic logging.
    /// </summary>
    public interface ILoggable
    {

        /// <summary>
        /// Gets the Log object for diagnostic logging.
        /// </summary>
        Log Log { get; }
    }
}
