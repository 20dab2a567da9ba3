/*
 * Frames commands for the inverter protocol and parses their replies. A write sends STX, ENQ, the
 * address, a length byte, the command and sub command IDs, the payload, a two-byte CRC and ETX. A
 * read walks the reply byte by byte through a state machine, checks delimiters, IDs and CRC, and
 * hands any data bytes to DeserializeCommandData. Subclasses supply payloads through
 * SerializeCommandData and IsCommandWritable and take replies through DeserializeCommandData.
 */
namespace DRANOVIK.DS3.Protocols.Common {
	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;
	using System;
	using System.Collections.Generic;
	using System.IO;

	public class ProtocolCommand : BaseCommand, IProtocolCommand {

		public ProtocolCommand() { }
		public ProtocolCommand(IInverter inverter) : base(inverter) { }
		public ProtocolCommand(ILoggable loggable) : base(loggable) { }

		/// <summary>
		/// Chains to the parameterless base, so State starts as NotExecuted; the Inverter setter
		/// also adopts the inverter's log.
		/// </summary>
		public ProtocolCommand(IInverter inverter, InverterSetting setting) {
			this.Inverter = inverter;
		}

		#region IProtocolCommand Members

		public IProtocol Protocol { get; set; }
		public int AddressID { get; set; }
		public int CommandID { get; set; }
		public int SubCommandID { get; set; }

		protected override bool WriteToStreamInternal(Stream stream) {
			bool result = this.IsCommandWritable();
			byte[] payload;

			// A command that is not writable still goes out, framed with an empty payload.
			if(result) {
				payload = this.SerializeCommandData();
			} else {
				payload = new byte[0];
			}

			// Nine framing bytes surround the payload. A 1-byte payload gives a 10-byte frame:
			// length byte 3 (command, sub command and payload), CRC at indexes 7 and 8, and ETX at
			// 9.
			byte[] completePayload = new byte[payload.Length + 9];
			completePayload[0] = (byte)Constants.ProtocolDelimiters.STX;
			completePayload[1] = (byte)Constants.ProtocolDelimiters.ENQ;
			completePayload[2] = (byte)this.AddressID;
			completePayload[3] = (byte)(payload.Length + 2);
			completePayload[4] = (byte)this.CommandID;
			completePayload[5] = (byte)this.SubCommandID;
			payload.CopyTo(completePayload, 6);
			// The CRC is taken over the frame minus STX and the last three slots, so the header
			// and payload must already be filled in.
			this.ComputeCRC(completePayload).CopyTo(completePayload, completePayload.Length - 3);
			completePayload[completePayload.Length - 1] = (byte)Constants.ProtocolDelimiters.ETX;
			stream.Write(completePayload, 0, completePayload.Length);

			// Always reports success; failures surface only as exceptions from the stream.
			return true;
		}

		/// <summary>
		/// Determines whether the command data is read/write.
		/// <para>
		/// Also uses <see cref="ISettingCommand"/> interface to check the <see cref="ISettingCommand.Setting"/> IsWritable property, proxying this value.
		/// </para>
		/// </summary>
		protected virtual bool IsCommandWritable() {
			bool result = true;
			// Sub command IDs of 0x80 and above mark writes. Only ISettingCommand implementers are
			// limited by this and by Setting.IsWritable; all other commands count as writable.
			bool subCommandIsWrite = this.SubCommandID >= 0x80;
			if(this is ISettingCommand) {
				result = ((ISettingCommand)this).Setting.IsWritable
						&& subCommandIsWrite;
			}

			return result;
		}
		/// <summary>
		/// Serializes the command data into an ordered array of bytes to be written to the inverter.
		/// <para>
		/// By default returns an empty byte array, override to write commands values.
		/// </para>
		/// </summary>
		public virtual byte[] SerializeCommandData() {
			return new byte[0];
		}

		protected override bool ReadFromStreamInternal(Stream stream) {
			bool result = true;
			bool commandCompleted = true;
			Constants.ProtocolReceiveStates state = Constants.ProtocolReceiveStates.STX;
			List<byte> completePayload = new List<byte>();
			List<byte> dataBytes = new List<byte>();
			int count = 0;

			// The loop runs until the ETX slot is read. A NAK or a wrong delimiter only clears
			// result, so the full frame is still consumed.
			while(commandCompleted) {
				int read = stream.ReadByte();
				if(read < 0) {
					throw new Core.Protocols.ProtocolException("Unexpected end of stream while reading command reply.");
				}
				byte b = (byte)read;
				completePayload.Add(b);

				switch(state) {
					case Constants.ProtocolReceiveStates.STX:
						result &= b == (byte)Constants.ProtocolDelimiters.STX;
						state = Constants.ProtocolReceiveStates.ENQ;
						break;
					case Constants.ProtocolReceiveStates.ENQ:
						if(b == (byte)Constants.ProtocolDelimiters.NAK) {
							result = false;
						} else {
							result &= b == (byte)Constants.ProtocolDelimiters.ACK;
						}
						state = Constants.ProtocolReceiveStates.ADDR;
						break;
					case Constants.ProtocolReceiveStates.ADDR:
						state = Constants.ProtocolReceiveStates.NB_DATA;
						break;
					case Constants.ProtocolReceiveStates.NB_DATA:
						// The length byte also counts the command and sub command, so 2 means no
						// data and 5 means three data bytes.
						count = b - 2;
						if(count < 0) {
							throw new Core.Protocols.ProtocolException(string.Format("Invalid data length received, length byte is {0}, expected at least 2.",
								b
							));
						}
						state = Constants.ProtocolReceiveStates.CMD;
						break;
					case Constants.ProtocolReceiveStates.CMD:
						int commandId = b;
						if(commandId != this.CommandID) {
							throw new Core.Protocols.ProtocolException(string.Format("Unexpected command reply received, Command ID is {0}, expected was {1}.",
								commandId,
								this.CommandID
							));
						}
						state = Constants.ProtocolReceiveStates.SUB_CMD;
						break;
					case Constants.ProtocolReceiveStates.SUB_CMD:
						int subCommandId = b;
						if(subCommandId != this.SubCommandID) {
							throw new Core.Protocols.ProtocolException(string.Format("Unexpected sub command reply received, Sub Command ID is {0}, expected was {1}.",
								subCommandId,
								this.SubCommandID
							));
						}
						// With no data the DATA state is skipped, because it would never reach a
						// count of zero.
						state = count == 0
								? Constants.ProtocolReceiveStates.CRC_LOW
								: Constants.ProtocolReceiveStates.DATA;
						break;
					case Constants.ProtocolReceiveStates.DATA:
						dataBytes.Add(b);
						if(dataBytes.Count == count) {
							state = Constants.ProtocolReceiveStates.CRC_LOW;
						}
						break;
					case Constants.ProtocolReceiveStates.CRC_LOW:
						state = Constants.ProtocolReceiveStates.CRC_HIGH;
						break;
					case Constants.ProtocolReceiveStates.CRC_HIGH:
						state = Constants.ProtocolReceiveStates.ETX;
						break;
					case Constants.ProtocolReceiveStates.ETX:
						result &= b == (byte)Constants.ProtocolDelimiters.ETX;
						commandCompleted = false;
						break;
				}
			}

			// The received CRC sits just before ETX, low byte first, matching the order ComputeCRC
			// returns.
			byte[] crc = new byte[]{
				completePayload[completePayload.Count - 3],
				completePayload[completePayload.Count - 2]
			};

			if(!this.CheckCRC(completePayload.ToArray(), crc)) {
				result = false;
			}

			// Data is deserialized whenever present, regardless of result, so subclasses also see
			// replies that failed delimiter or CRC checks.
			if(count > 0) {
				this.DeserializeCommandData(dataBytes.ToArray());
			}

			return result;
		}
		public virtual void DeserializeCommandData(byte[] bytes) { }

		protected virtual byte[] ComputeCRC(byte[] bytes) {
			return this.ComputeCRC(bytes, true);
		}
		protected virtual byte[] ComputeCRC(byte[] bytes, bool stripCommand) {
			ushort crc = 0;
			// Reads and writes both reach this through ComputeCRC(bytes), so the CRC covers the
			// second byte through the last data byte.
			int x = stripCommand ? 1 : 0;
			int y = stripCommand ? bytes.Length - 3 : bytes.Length;
			for(int i = x; i < y; i++) { // when stripping, skip the first byte and the last 3 bytes
				// Reflected CRC-16 with polynomial 0xA001, starting from 0: each byte is XORed in
				// and then shifted out bit by bit.
				crc ^= bytes[i];
				for(int j = 0; j < 8; j++) {
					if((crc & 0x1) != 0) {
						crc >>= 1;
						crc ^= 0xA001;
					} else {
						crc >>= 1;
					}
				}
			}

			// The result is returned low byte first.
			byte[] crc8 = new byte[2];
			crc8[0] = (byte)(crc & 0xff);
			crc8[1] = (byte)(crc >> 8);

			return crc8;
		}
		protected virtual bool CheckCRC(byte[] bytes, byte[] expectedCrc) {
			byte[] crc8 = this.ComputeCRC(bytes);
			if(crc8.Length != expectedCrc.Length) {
				return false;
			}
			for(int i = 0; i < crc8.Length; i++) {
				if(crc8[i] != expectedCrc[i]) {
					return false;
				}
			}

			return true;
		}
		#endregion
	}
}
