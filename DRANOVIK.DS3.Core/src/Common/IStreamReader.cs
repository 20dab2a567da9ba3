using System.IO;

namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// This interface provides the facility to deserialize or copy itself from stream.
    /// </summary>
    public interface IStreamReader
    {
        /// <summary>
        /// Reads itself from a stream.
        /// </summary>
        bool ReadFromStream(Stream stream);
    }
}
