using System;

namespace DRANOVIK.DS3.Utilities.IO
{
	/// <summary>
	/// Represents a single line (record) in Intel Hex format.
	/// </summary>
	/// <link>http://www.intelhex.com/IntelHex_Format_Details.html</link>
	public abstract class IntelHexRecord
	{
		/// <summary>
		/// Length of the data. E.g. 0x20 when dealing with normal data records, 
		/// 0x04 in Extended Address and Start Address Records.
		/// </summary>
		public byte RECLEN { get; set; }

		/// <summary>
		/// Specifies the load offset. Therefore 0x0000 in every line except in a Data 
		/// Record. To be clear: This property holds the low address bytes.
		/// </summary>
		public UInt16 LOAD_OFFSET { get; set; }

		public static IntelHexRecord Parse(string data)
		{
			// Character 0 is the ':' start code, so the hex fields begin at character 1.
			byte length = HexHelper.ParseSingleByte(data, 1);
			UInt16 loadOffset = HexHelper.ParseUInt16(data, 3);
			byte[] actualData = HexHelper.ParseBytes(data, 9, length);
			byte[] crcData = HexHelper.ParseBytes(data, 1, (data.Length - 3) / 2);
			// The last two characters hold the checksum over every byte before it. A mismatch
			// throws ArgumentException.
			byte crc = HexHelper.ParseSingleByte(data, data.Length - 2);

			if (!CheckCrc(crcData, crc))
				throw new ArgumentException(String.Format("Invalid CRC in line {0}", data));

			// The record type is the byte at character 7, after the length and the 16-bit offset.
			byte type = HexHelper.ParseSingleByte(data, 7);
			switch (type)
			{
				case 0x00: return IntelHexDataRecord.Parse(data);
				// EOF and unknown record types yield null. IntelHexFile.Parse skips these nulls.
				case 0x01: return null; // EOF Record
				case 0x02: return IntelHexExtendedSegmentAddressRecord.Parse(data);
				case 0x03: return IntelHexStartSegmentAddressRecord.Parse(data);
				case 0x04: return IntelHexExtendedLinearAddressRecord.Parse(data);
				case 0x05: return IntelHexStartLinearAddressRecord.Parse(data);
				default: return null;
			}
		}

		/// <summary>
		/// Reads RECLEN and LOAD_OFFSET, the fields every record type has.
		/// </summary>
		protected void ParseHeader(string data)
		{
			RECLEN = HexHelper.ParseSingleByte(data, 1);
			LOAD_OFFSET = HexHelper.ParseUInt16(data, 3);
		}

		protected static bool CheckCrc(byte[] bytes, byte givenCrc)
		{
			// Byte arithmetic wraps modulo 256, so the sum keeps its low byte. Example: a sum of
			// 0x1A inverts to 0xE5, plus 1 gives 0xE6.
			byte sum = 0;
			for (int i = 0; i < bytes.Length; i++)
			{
				sum += bytes[i];
			}
			// one-s complement and 2-s complement
			sum ^= 0xFF;
			sum += 1;

			return (sum == givenCrc);
		}
	}
}
