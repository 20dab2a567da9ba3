/*
 * Builds an in-memory Intel Hex image from a path, stream or string by passing each non-empty line
 * to IntelHexRecord.Parse. Lines that parse to null, such as the end-of-file record, are dropped.
 */
using System.IO;

namespace DRANOVIK.DS3.Utilities.IO
{
	/// <summary>
	/// Represents a in-memory Intel Hex image.
	/// </summary>
	/// <link>http://www.intelhex.com/IntelHex_Format_Details.html</link>
	public class IntelHexFile
	{
		public IntelHexFile()
		{
			Records = new IntelHexRecordCollection();
		}

		public IntelHexRecordCollection Records { get; protected set; }

		public static IntelHexFile FromFile(string fileName)
		{
			using (Stream stream = File.OpenRead(fileName))
			{
				return FromFile(stream);
			}
		}

		public static IntelHexFile FromFile(Stream stream)
		{
			// Disposing the reader also closes the passed-in stream.
			using (StreamReader reader = new StreamReader(stream))
			{
				return IntelHexFile.Parse(reader.ReadToEnd());
			}
		}

		public static IntelHexFile Parse(string data)
		{
			IntelHexFile file = new IntelHexFile();

			using (StringReader reader = new StringReader(data))
			{
				string record;
				// A CRC mismatch in any line throws from IntelHexRecord.Parse, so no partial file
				// is returned.
				while ((record = reader.ReadLine()) != null)
				{
					if (record.Length > 0)
					{
						IntelHexRecord currentRecord = IntelHexRecord.Parse(record);
						if (currentRecord != null)
							file.Records.Add(currentRecord);
					}
				}
			}

			return file;
		}
	}
}
