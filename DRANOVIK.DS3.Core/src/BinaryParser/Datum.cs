using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.BinaryParser
{
    /// <summary>
    /// One field of a record: its validity byte (0 means valid) and its value bytes in file order.
    /// </summary>
    public class Datum
    {
        public byte Valid { get; set; }

        public List<byte> Value { get; set; }
    }
}
