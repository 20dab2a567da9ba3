using System.IO;

namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// This interface provides the facility to serialize or copy itself to stream.
    /// </summary>
    public interface IStreamWriter
    {
        /// <summary>
        /// Writes itself to a stream.
        /// </summary>
        bool WriteToStream(Stream stream);
    }
}
