using System;
using System.Collections.Generic;
using System.IO;

namespace DRANOVIK.DS3.Core.BinaryParser
{
	/// <summary>
	/// Parses a binary data file: a header starting with "**" and a 4-byte length, then 3-byte
	/// descriptions of the fields, then fixed-size records.
	/// </summary>
	public class BinFile
	{
        #region constructors

        /// <summary>
        /// The end-of-header marker followed by the content marker must occur exactly once.
        /// SearchBytePattern also records its position, which the parse steps below use.
        /// </summary>
        public BinFile(Stream binaryStream)
        {
            InitializeMembers();
            byte[] datafile = GetByteArrayFromBinaryStream(binaryStream);

            List<byte> headerSPattern = new List<byte>();
            headerSPattern.AddRange(HeaderEnd);
            headerSPattern.AddRange(ContentStart);
            
            int occurences = SearchBytePattern(headerSPattern.ToArray(), datafile);
            if (occurences == 1)
            {
                ParseHeaderData(datafile);
                ParseValues(datafile);
            }
            else
            {
                throw new Exception("Datfile is not valid!");
            }
        }
        #endregion

        #region properties

        public uint Length { get; private set; }

        #endregion

        #region methods

        /// <summary>
        /// A single Read call may return fewer bytes than requested, and the rest would stay zero.
        /// Streams over 2 GB overflow the int cast.
        /// </summary>
        private static byte[] GetByteArrayFromBinaryStream(Stream binaryStream)
        {
            long length = binaryStream.Length;
            byte[] dataReaded = new byte[length];
            binaryStream.Read(dataReaded, 0, (int)length);
            return dataReaded;
        }

        private void InitializeMembers()
        {
            dataDescriptionCollection = new List<DataDescription>();
            dataRecords = new List<Record>();
        }

        public List<DataDescription> GetDataDescription()
        {
            return dataDescriptionCollection;
        }

        public List<Record> GetRecords()
        {
            return dataRecords;
        }

        public int GetNumberOfRecord()
        {
            return dataRecords.Count;
        }

        private void ParseHeaderData(byte[] data)
        {
            int CurrState = 0;

            int cntHeaderFormat = 0;
            byte[] formatField = new byte[2];
            List<byte> lengthField = new List<byte>();
            // A simple state machine: two marker bytes, then a 4-byte big-endian length, then
            // triples of command, subcommand and length up to the marker.
            for (int i = 0; i < positionOfEndOfHeader; i++)
            {
                switch (CurrState)
                {
                    case 0:
                        formatField[cntHeaderFormat++] = data[i];
                        if (cntHeaderFormat == 2)
                        {
                            if (!ArraysEqual(formatField, new byte[] { 0x2A, 0x2A }))
                            {
                                throw new Exception("Wrong start of header data!");
                            }
                            cntHeaderFormat = 0;
                            CurrState++;
                        }
                        break;
                    case 1:
                        lengthField.Add(data[i]);
                        cntHeaderFormat++;
                        if (cntHeaderFormat == 4)
                        {
                            // Reversed so that BitConverter, which reads little-endian on these
                            // platforms, decodes a big-endian value. Example: 00 00 01 02 gives
                            // 258.
                            lengthField.Reverse();
                            Length = BitConverter.ToUInt32(lengthField.ToArray(), 0);
                            cntHeaderFormat = 0;
                            CurrState++;
                        }
                        break;
                    case 2:
                        try
                        {
                            // Takes three bytes and advances i twice, so the loop increment moves
                            // to the next triple. A partial triple at the end reads past the
                            // header.
                            DataDescription dataDescription = new DataDescription
                            {
                                Command = data[i],
                                SubCommand = data[++i],
                                Length = data[++i]
                            };
                            dataDescriptionCollection.Add(dataDescription);
                        }
                        catch
                        {
                            throw new Exception("Data description error!");
                        }
                        break;
                }
            }
        }

        private static readonly byte[] HeaderEnd = { 0x2A, 0x2A, 0x0D, 0x0A };
        private static readonly byte[] ContentStart = { 0x23, 0x23 };
        private int positionOfEndOfHeader;
        private List<DataDescription> dataDescriptionCollection = new List<DataDescription>();

        /// <summary>
        /// Each record has 11 fixed bytes plus, for each field, its length and one extra byte.
        /// Example: fields of length 2 and 4 give 11 + 3 + 5 = 19.
        /// </summary>
        private void ParseValues(byte[] data)
        {
            // Records start just after the 4 marker bytes "**\r\n".
            int positionOfEndOfHeader = this.positionOfEndOfHeader + HeaderEnd.Length;
            int lengthOfRecord = 11;
            foreach (DataDescription item in dataDescriptionCollection)
            {
                lengthOfRecord += item.Length + 1;
            }
            bool continueLoop = positionOfEndOfHeader < data.Length;
            if (!continueLoop)
            {
                throw new Exception("There are no Records in this Binary File");
            }
            else
            {
                byte[] databuffer;
                try
                {
                    while (continueLoop)
                    {
                        databuffer = new byte[lengthOfRecord];
                        // A trailing partial record makes the copy throw, which is reported as
                        // "Data corrupted" and loses the records already read.
                        Array.Copy(data, positionOfEndOfHeader, databuffer, 0, lengthOfRecord);

                        dataRecords.Add(new Record(databuffer, dataDescriptionCollection));
                        positionOfEndOfHeader += lengthOfRecord;
                        continueLoop = positionOfEndOfHeader < data.Length;

                    }
                }
                catch { throw new Exception("Data corrupted"); }
            }
        }

        private static bool ArraysEqual<T>(T[] a1, T[] a2)
        {
            if (ReferenceEquals(a1, a2))
                return true;

            if (a1 == null || a2 == null)
                return false;

            if (a1.Length != a2.Length)
                return false;

            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            bool result = true;

            for (int i = 0; i < a1.Length; i++)
            {
                if (!comparer.Equals(a1[i], a2[i]))
                    result = false;
            }

            return result;
        }

        private List<Record> dataRecords = new List<Record>();

        /// <summary>
        /// Counts non-overlapping matches and stores the start of the last match in
        /// positionOfEndOfHeader. An empty pattern throws.
        /// </summary>
        public int SearchBytePattern(byte[] pattern, byte[] bytes)
        {
            int ocurrences = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                if (pattern[0] == bytes[i] && (bytes.Length - i) >= pattern.Length)
                {

                    bool found = true;
                    for (int j = 1; j < pattern.Length && found != false; j++)
                    {
                        if (bytes[i + j] != pattern[j])
                        {
                            found = false;
                        }
                    }
                    if (found == true)
                    {
                        positionOfEndOfHeader = i;
                        ocurrences++;
                        i += pattern.Length - 1;
                    }
                }
            }
            return ocurrences;
        }
        #endregion
	}
}
