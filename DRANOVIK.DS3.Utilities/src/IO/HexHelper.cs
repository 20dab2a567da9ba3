using System;
using System.Globalization;

namespace DRANOVIK.DS3.Utilities.IO
{
	/// <summary>
	/// Reads values written as hexadecimal characters, two characters a byte, most significant
	/// first. Every index is a character position in the string.
	/// </summary>
	public static class HexHelper
	{
		public static byte ParseSingleByte(string data, int index)
		{
			return byte.Parse(data.Substring(index, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
		}

		public static UInt16 ParseUInt16(string data, int index)
		{
			return UInt16.Parse(data.Substring(index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
		}

		/// <param name="count">Number of bytes (twice as many characters).</param>
		public static byte[] ParseBytes(string data, int index, int count)
		{
			byte[] bytes = new byte[count];
			for (int i = 0; i < count; i++)
			{
				bytes[i] = ParseSingleByte(data, index + 2 * i);
			}
			return bytes;
		}
	}
}
