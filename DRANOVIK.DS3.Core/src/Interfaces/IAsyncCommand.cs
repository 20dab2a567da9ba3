using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;



namespace DRANOVIK.DS3.Core.Interfaces
{
    /// <summary>
    /// Provides the minmum requirenments for an asyncronous commandobject.
    /// </summary>
    public interface IAsyncCommand : ICommand, ILoggable, IStreamWriter, IStreamReader
    {
        /// <summary>
        /// Gets or sets the callback method which provides the mechanism to run async.
        /// </summary>
        CommandCallback Callback { get; set; }
    }
}
