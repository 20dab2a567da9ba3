/*
 * Static byte-array helpers that resize with 0xFF padding or truncation, join, split at an index,
 * overwrite a range in place, encode a UInt16 low byte first and compare contents. Only InsertAt
 * writes into a caller's array, and no state is shared.
 */
using System;

namespace DRANOVIK.DS3.Utilities
{
	public static class ByteHelper
	{
		/// <summary>
		/// Growing pads with 0xFF: 3 bytes and requiredSize 5 give those 3 bytes then 0xFF, 0xFF;
		/// shrinking keeps the first requiredSize bytes.
		/// </summary>
		public static byte[] EnsureSize(byte[] bytes, int requiredSize)
		{
			if (bytes.Length < requiredSize)
			{
				byte[] newBytes = new byte[requiredSize];
				bytes.CopyTo(newBytes, 0);

				for (int i = bytes.Length; i < newBytes.Length; i++)
				{
					newBytes[i] = 0xFF;
				}

				return newBytes;
			}
			else if (bytes.Length > requiredSize)
			{
				byte[] newBytes = new byte[requiredSize];
				for (int i = 0; i < newBytes.Length; i++)
				{
					newBytes[i] = bytes[i];
				}
				return newBytes;
			}
			else
			{
				// The same instance is returned, so writes to the result reach the caller's array.
				return bytes;
			}
		}

		public static byte[] Concate(byte[] x, byte[] y)
		{
			byte[] target = new byte[x.Length + y.Length];

			for (int i = 0; i < x.Length; i++)
			{
				target[i] = x[i];
			}

			for (int i = 0; i < y.Length; i++)
			{
				target[x.Length + i] = y[i];
			}

			return target;
		}

		/// <summary>
		/// splitIndex stays in the first part: 5 bytes split at 1 give bytes 0-1 and 2-4.
		/// </summary>
		public static byte[][] Split(byte[] bytes, int splitIndex)
		{
			byte[] first = new byte[splitIndex + 1];
			for (int i = 0; i <= splitIndex; i++)
			{
				first[i] = bytes[i];
			}

			byte[] second = new byte[bytes.Length - splitIndex - 1];
			for (int i = splitIndex; i < bytes.Length - 1; i++)
			{
				second[i - splitIndex] = bytes[i + 1];
			}

			return new byte[2][] { first, second };
		}

		public static void InsertAt(byte[] destination, byte[] source, int offset)
		{
			InsertAt(destination, source, offset, source.Length);
		}

		/// <summary>
		/// Overwrites length bytes from offset; nothing shifts and the array never grows.
		/// </summary>
		public static void InsertAt(byte[] bytes, byte[] source, int offset, int length)
		{
			for (int i = 0; i < length; i++)
			{
				bytes[offset + i] = source[i];
			}
		}

		/// <summary>
		/// 0x1234 yields {0x34, 0x12}.
		/// </summary>
		public static byte[] FromUInt16ToLittleEndian(UInt16 value)
		{
			byte[] bytes = new byte[2];
			bytes[0] = (byte)(value & 0xff);
			bytes[1] = (byte)(value >> 8);

			return bytes;
		}

		public static bool Compare(byte[] sequence1, byte[] sequence2)
		{
			if (sequence1.Length != sequence2.Length)
			{
				return false;
			}

			for (int i = 0; i < sequence1.Length; i++)
			{
				if (sequence1[i] != sequence2[i])
				{
					return false;
				}
			}

			return true;
		}
	}
}
