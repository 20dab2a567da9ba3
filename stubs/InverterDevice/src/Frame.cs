// Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
//
// The frame of the inverter protocol, as 019 ProtocolCommand writes and reads it:
//   STX, ENQ (request) or ACK/NAK (reply), address, length, command, sub command, data,
//   CRC low, CRC high, ETX
// The length counts the data plus the command and sub command bytes. The CRC is the reflected
// CRC-16 with polynomial 0xA001 and initial value 0, over the bytes from ENQ/ACK/NAK to the last
// data byte, written low byte first.
using System;
using System.Collections.Generic;

namespace InverterDevice
{
	public sealed class Frame
	{
		public const byte STX = 0x02;
		public const byte ETX = 0x03;
		public const byte ENQ = 0x05;
		public const byte ACK = 0x06;
		public const byte NAK = 0x15;

		/// <summary>The address every device accepts and none answers.</summary>
		public const int BroadcastAddress = 0xFF;

		/// <summary>ENQ for a request, ACK or NAK for a reply.</summary>
		public byte Kind;
		public int Address;
		public int Command;
		public int SubCommand;
		public byte[] Data = new byte[0];

		public bool IsWrite { get { return SubCommand >= 0x80; } }

		/// <summary>A reply to this request: same address, command and sub command.</summary>
		public Frame Reply(bool accepted, byte[] data)
		{
			return new Frame {
				Kind = accepted ? ACK : NAK,
				Address = Address,
				Command = Command,
				SubCommand = SubCommand,
				Data = data ?? new byte[0]
			};
		}

		public byte[] ToBytes()
		{
			if (Data.Length > 253)
				throw new InvalidOperationException("A frame holds at most 253 data bytes.");
			byte[] bytes = new byte[Data.Length + 9];
			bytes[0] = STX;
			bytes[1] = Kind;
			bytes[2] = (byte)Address;
			bytes[3] = (byte)(Data.Length + 2);
			bytes[4] = (byte)Command;
			bytes[5] = (byte)SubCommand;
			Buffer.BlockCopy(Data, 0, bytes, 6, Data.Length);
			ushort crc = Crc(bytes, 1, 6 + Data.Length);
			bytes[bytes.Length - 3] = (byte)(crc & 0xFF);
			bytes[bytes.Length - 2] = (byte)(crc >> 8);
			bytes[bytes.Length - 1] = ETX;
			return bytes;
		}

		/// <summary>Reflected CRC-16, polynomial 0xA001, initial value 0, over bytes[start..end).</summary>
		public static ushort Crc(IList<byte> bytes, int start, int end)
		{
			ushort crc = 0;
			for (int i = start; i < end; i++) {
				crc ^= bytes[i];
				for (int j = 0; j < 8; j++)
					crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
			}
			return crc;
		}

		public override string ToString()
		{
			string kind = Kind == ENQ ? "ENQ" : Kind == ACK ? "ACK" : Kind == NAK ? "NAK" : Kind.ToString("X2");
			return string.Format("{0} addr {1} cmd 0x{2:X2}/0x{3:X2} data [{4}]", kind, Address, Command, SubCommand,
				BitConverter.ToString(Data));
		}
	}

	/// <summary>
	/// Reads frames byte by byte from a stream of bytes, as a device on the bus does: it waits for
	/// STX, takes the frame that follows and hands it out only when kind, ETX and CRC are right.
	/// A broken frame is dropped silently, and the reader looks for the next STX.
	/// </summary>
	public sealed class FrameReader
	{
		private readonly List<byte> bytes = new List<byte>();
		private readonly byte expectedKind;
		private int length = -1;

		/// <param name="expectedKind">ENQ to read requests (a device), ACK to read replies.</param>
		public FrameReader(byte expectedKind)
		{
			this.expectedKind = expectedKind;
		}

		/// <summary>True while a frame has been started and is not complete.</summary>
		public bool InFrame { get { return bytes.Count > 0; } }

		/// <summary>Frames dropped because of a wrong kind, length, CRC or ETX.</summary>
		public int Dropped { get; private set; }

		public void Reset()
		{
			bytes.Clear();
			length = -1;
		}

		/// <summary>Takes one byte; returns a frame when this byte completed a valid one.</summary>
		public Frame Feed(byte b)
		{
			int position = bytes.Count;
			if (position == 0) {
				if (b == Frame.STX)
					bytes.Add(b);
				return null;
			}
			bytes.Add(b);
			if (position == 1) {
				bool kindOk = expectedKind == Frame.ENQ ? b == Frame.ENQ : (b == Frame.ACK || b == Frame.NAK);
				if (!kindOk) {
					Drop();
					// The byte may start the next frame.
					if (b == Frame.STX)
						bytes.Add(b);
				}
				return null;
			}
			if (position == 3) {
				if (b < 2) {
					Drop();
					return null;
				}
				length = b + 7; // STX, kind, address, length byte, CRC (2), ETX
				return null;
			}
			if (length < 0 || bytes.Count < length)
				return null;

			// Complete: check ETX and CRC.
			Frame frame = null;
			int dataLength = bytes[3] - 2;
			ushort crc = Frame.Crc(bytes, 1, 6 + dataLength);
			bool ok = bytes[length - 1] == Frame.ETX
				&& bytes[length - 3] == (byte)(crc & 0xFF)
				&& bytes[length - 2] == (byte)(crc >> 8);
			if (ok) {
				frame = new Frame {
					Kind = bytes[1],
					Address = bytes[2],
					Command = bytes[4],
					SubCommand = bytes[5],
					Data = bytes.GetRange(6, dataLength).ToArray()
				};
				Reset();
			} else {
				Drop();
			}
			return frame;
		}

		private void Drop()
		{
			Dropped++;
			Reset();
		}
	}
}
