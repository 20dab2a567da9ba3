using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.BinaryParser
{
    /// <summary>
    /// One record of a binary data file, split into its fields by the file's data descriptions.
    /// </summary>
    public class Record
    {
        /// <summary>
        /// The bytes every record holds besides its fields (BinFile counts them in the record
        /// length).
        /// </summary>
        private const int FixedLength = 11;

        /// <summary>
        /// The record starts with its fixed bytes; then each field follows in the order of the
        /// descriptions, as one validity byte and the description's Length value bytes. Data that
        /// is too short throws.
        /// </summary>
        public Record(byte[] data, List<DataDescription> descriptions)
        {
            this.Data = new List<Datum>();
            int position = FixedLength;
            foreach (DataDescription description in descriptions)
            {
                Datum datum = new Datum
                {
                    Valid = data[position],
                    Value = new List<byte>()
                };
                for (int i = 1; i <= description.Length; i++)
                {
                    datum.Value.Add(data[position + i]);
                }
                this.Data.Add(datum);
                position += description.Length + 1;
            }
        }

        public List<Datum> Data { get; private set; }
    }
}
