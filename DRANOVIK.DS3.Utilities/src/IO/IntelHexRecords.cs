using System;

namespace DRANOVIK.DS3.Utilities.IO
{
	/// <summary>
	/// Data Record (type 00): RECLEN data bytes at LOAD_OFFSET.
	/// </summary>
	public class IntelHexDataRecord : IntelHexRecord
	{
		public byte[] DATA { get; set; }

		public static new IntelHexDataRecord Parse(string data)
		{
			IntelHexDataRecord record = new IntelHexDataRecord();
			record.ParseHeader(data);
			record.DATA = HexHelper.ParseBytes(data, 9, record.RECLEN);
			return record;
		}
	}

	/// <summary>
	/// Extended Segment Address Record (type 02): the upper segment base address (USBA), shifted
	/// by 4 bits and added to the following load offsets.
	/// </summary>
	public class IntelHexExtendedSegmentAddressRecord : IntelHexRecord
	{
		public UInt16 USBA { get; set; }

		public static new IntelHexExtendedSegmentAddressRecord Parse(string data)
		{
			IntelHexExtendedSegmentAddressRecord record = new IntelHexExtendedSegmentAddressRecord();
			record.ParseHeader(data);
			record.USBA = HexHelper.ParseUInt16(data, 9);
			return record;
		}
	}

	/// <summary>
	/// Start Segment Address Record (type 03): CS and IP of the start address.
	/// </summary>
	public class IntelHexStartSegmentAddressRecord : IntelHexRecord
	{
		public UInt16 CS { get; set; }
		public UInt16 IP { get; set; }

		public static new IntelHexStartSegmentAddressRecord Parse(string data)
		{
			IntelHexStartSegmentAddressRecord record = new IntelHexStartSegmentAddressRecord();
			record.ParseHeader(data);
			record.CS = HexHelper.ParseUInt16(data, 9);
			record.IP = HexHelper.ParseUInt16(data, 13);
			return record;
		}
	}

	/// <summary>
	/// Extended Linear Address Record (type 04): the upper linear base address (ULBA), shifted
	/// by 16 bits and added to the following load offsets.
	/// </summary>
	public class IntelHexExtendedLinearAddressRecord : IntelHexRecord
	{
		public UInt16 ULBA { get; set; }

		public static new IntelHexExtendedLinearAddressRecord Parse(string data)
		{
			IntelHexExtendedLinearAddressRecord record = new IntelHexExtendedLinearAddressRecord();
			record.ParseHeader(data);
			record.ULBA = HexHelper.ParseUInt16(data, 9);
			return record;
		}
	}

	/// <summary>
	/// Start Linear Address Record (type 05): the 32-bit start address (EIP).
	/// </summary>
	public class IntelHexStartLinearAddressRecord : IntelHexRecord
	{
		public UInt32 EIP { get; set; }

		public static new IntelHexStartLinearAddressRecord Parse(string data)
		{
			IntelHexStartLinearAddressRecord record = new IntelHexStartLinearAddressRecord();
			record.ParseHeader(data);
			record.EIP = ((UInt32)HexHelper.ParseUInt16(data, 9) << 16) | HexHelper.ParseUInt16(data, 13);
			return record;
		}
	}
}
