/*
 * Exercises the protocol layer against byte frames and a CRC-16/ARC built independently by the
 * helpers, so the bytes each command writes and parses can be compared exactly. Further groups
 * check which protocol and inverter type the plug-ins pick for an identification, and how
 * FirmwareImage splits Intel HEX into blocks ending with a CRC. Through MemoryBus, a simulated
 * port that echoes stored data, they also cover how the finder, storing, undo, recording sets and
 * the error log reader drive commands. The constructor runs ApplicationManagement.Initialize
 * before every test, because the Context lookups need the registered services and plug-ins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Protocols.Common;
using DRANOVIK.DS3.Protocols.Common.Commands;
using DRANOVIK.DS3.Protocols.Common.Firmware;
using DRANOVIK.DS3.Utilities.IO;
using Xunit;

namespace DS3.Tests
{
	public class ProtocolTests
	{
		/// <summary>
		/// STX and ETX delimit a frame; requests are sent with ENQ, replies come back with ACK or
		/// NAK.
		/// </summary>
		private const byte STX = 0x02, ETX = 0x03, ENQ = 0x05, ACK = 0x06, NAK = 0x15;

		public ProtocolTests()
		{
			// Registers the services and loads the plug-ins beside the tests, as the program does.
			ApplicationManagement.Initialize();
		}

		#region Helpers

		/// <summary>CRC-16 with polynomial 0xA001, reflected, initial value 0 (CRC-16/ARC).</summary>
		private static ushort Crc16(IEnumerable<byte> bytes)
		{
			// Reflected CRC: each byte is XORed into the low end, then eight right shifts XOR in
			// 0xA001 whenever a 1 falls out; with zero start and no final XOR, "123456789" gives
			// 0xBB3D.
			ushort crc = 0;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int i = 0; i < 8; i++)
				{
					crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
				}
			}
			return crc;
		}

		/// <summary>A frame as ProtocolCommand specifies it: STX, type, address, length, command, sub
		/// command, data, CRC over type to data (low byte first), ETX.</summary>
		private static byte[] Frame(byte type, int address, int command, int subCommand, params byte[] data)
		{
			// The length byte counts command, sub command and data, so a read without data has
			// length 2 and a one-byte write has length 3.
			List<byte> frame = new List<byte> { STX, type, (byte)address, (byte)(data.Length + 2), (byte)command, (byte)subCommand };
			frame.AddRange(data);
			// Skip(1) leaves STX out, so the CRC covers type through data.
			ushort crc = Crc16(frame.Skip(1));
			frame.Add((byte)crc);
			frame.Add((byte)(crc >> 8));
			frame.Add(ETX);
			return frame.ToArray();
		}

		/// <summary>
		/// Serializes a command into memory so its bytes can be compared with a frame built by
		/// Frame.
		/// </summary>
		private static byte[] Write(ICommand command)
		{
			MemoryStream stream = new MemoryStream();
			command.WriteToStream(stream);
			return stream.ToArray();
		}

		/// <summary>
		/// Feeds a whole reply frame to the command and returns whether it accepted it.
		/// </summary>
		private static bool Read(ICommand command, byte[] reply)
		{
			return command.ReadFromStream(new MemoryStream(reply));
		}

		private static ByteSettingCommand ByteCommand(int subCommand)
		{
			// Read and write sub commands differ only in the 0x80 bit, the bit MemoryBus uses to
			// tell a write from a read; CommandSize 1 fits a one-byte value.
			SettingImplementation implementation = new SettingImplementation { ID = "Test_Byte", CommandID = 0x01, ReadSubCommandID = 0x00, WriteSubCommandID = 0x80, CommandSize = 1 };
			return new ByteSettingCommand
			{
				AddressID = 5,
				CommandID = 0x01,
				SubCommandID = subCommand,
				Setting = new InverterSetting { ID = "Test_Byte", DataType = typeof(byte), Usage = InverterSettingUsage.ReadWrite },
				Implementation = implementation
			};
		}

		/// <summary>
		/// Only the variant must be given; Version parses the firmware string, so "1.5" yields a
		/// two-part version.
		/// </summary>
		private static InverterIdentification Identification(int variant, int type = 1, string partNumber = "PN", int address = 1, string firmware = "1.2.17")
		{
			return new InverterIdentification
			{
				ID = "SN" + address,
				Type = type,
				Variant = variant,
				PartNumber = partNumber,
				Address = address,
				AcHardwareRevision = new Version(1, 0),
				AcFirmwareRevision = new Version(firmware)
			};
		}

		#endregion

		#region Frames

		[Fact]
		public void CrcOfTheFramesIsCrc16Arc()
		{
			Assert.Equal(0xBB3D, Crc16(System.Text.Encoding.ASCII.GetBytes("123456789")));
		}

		[Fact]
		public void SettingCommandFramesAReadWithoutData()
		{
			ByteSettingCommand command = ByteCommand(0x00);

			// A read carries no data, so the frame is just the header with length 2 and the CRC.
			Assert.Equal(Frame(ENQ, 5, 0x01, 0x00), Write(command));
		}

		[Fact]
		public void SettingCommandFramesAWriteWithItsValue()
		{
			ByteSettingCommand command = ByteCommand(0x80);
			command.SetValue(42);

			// The written value becomes the single data byte, giving length 3.
			Assert.Equal(Frame(ENQ, 5, 0x01, 0x80, 42), Write(command));
		}

		[Fact]
		public void SettingCommandParsesAReply()
		{
			ByteSettingCommand command = ByteCommand(0x00);

			// An ACK reply carrying one data byte fills the command's value.
			bool result = Read(command, Frame(ACK, 5, 0x01, 0x00, 42));

			Assert.True(result);
			Assert.Equal((byte)42, command.GetValue());
		}

		[Fact]
		public void SettingCommandRejectsAReplyWithAWrongCrcOrANak()
		{
			byte[] broken = Frame(ACK, 5, 0x01, 0x00, 42);
			// Length - 3 is the low CRC byte, since a frame ends with CRC low, CRC high, ETX; only
			// the checksum is broken.
			broken[broken.Length - 3] ^= 0xFF;

			Assert.False(Read(ByteCommand(0x00), broken));
			Assert.False(Read(ByteCommand(0x00), Frame(NAK, 5, 0x01, 0x00)));
		}

		[Fact]
		public void StringSettingCommandPadsToItsSizeAndKeepsARejection()
		{
			StringSettingCommand command = new StringSettingCommand
			{
				AddressID = 1,
				CommandID = 0x02,
				SubCommandID = 0x80,
				Setting = new InverterSetting { ID = "Test_Text", DataType = typeof(string), Usage = InverterSettingUsage.ReadWrite },
				Implementation = new SettingImplementation { ID = "Test_Text", CommandSize = 4 }
			};
			command.SetValue("AB");
			// SerializeCommandData pads "AB" with zero bytes up to CommandSize 4.
			Assert.Equal(new byte[] { (byte)'A', (byte)'B', 0, 0 }, command.SerializeCommandData());

			// Trailing zeros are dropped when reading, so four bytes give the two-character string
			// "XY".
			command.DeserializeCommandData(new byte[] { (byte)'X', (byte)'Y', 0, 0 });
			Assert.Equal("XY", command.GetValue());

			// A reply of one zero byte is not trimmed to empty: GetValue returns a one-character
			// string holding NUL.
			command.DeserializeCommandData(new byte[] { 0 });
			Assert.Equal("\0", command.GetValue());
		}

		#endregion

		#region Plug-ins

		/// <summary>
		/// Each row names the protocol class and the inverter type class expected to win for the
		/// given identification.
		/// </summary>
		public static IEnumerable<object[]> PlugInIdentifications()
		{
			yield return new object[] { "CI100SCProtocol", "CI100SCInverterType", Identification(99) };
			yield return new object[] { "SI11000Protocol", "SI11000InverterType", Identification(3, type: 0x101) };
			yield return new object[] { "SI2000Protocol", "SI2000InverterType", Identification(0x09) };
			yield return new object[] { "SI2500Protocol", "SI2500InverterType", Identification(1) };
			yield return new object[] { "SI3300Protocol", "SI3300InverterType", Identification(3) };
			yield return new object[] { "SolarSensorProtocol", "SolarSensorType", Identification(0, partNumber: "SolarSensor") };
			yield return new object[] { "Solivia20Protocol", "Solivia20InverterType", Identification(28) };
			yield return new object[] { "Solivia11kG4TRProtocol", "Solivia11kG4TRInverterType", Identification(113) };
			yield return new object[] { "Solivia12kG4TLProtocol", "Solivia12kG4TLInverterType", Identification(73) };
			yield return new object[] { "Solivia2k0G4TRProtocol", "Solivia2k0G4TRInverterType", Identification(102) };
			yield return new object[] { "Solivia3k3G4TRProtocol", "Solivia3k3G4TRInverterType", Identification(106) };
			yield return new object[] { "Solivia5k0G4TLProtocol", "Solivia5k0G4TLInverterType", Identification(108) };
			yield return new object[] { "Solivia5k0G4TRProtocol", "Solivia5k0G4TRInverterType", Identification(110) };
		}

		[Theory]
		[MemberData(nameof(PlugInIdentifications))]
		public void EachPlugInRanksItsOwnIdentificationHighest(string protocol, string type, InverterIdentification identification)
		{
			// FindBestProtocol gets no port here, only the identification; the winner is compared
			// by class name.
			Assert.Equal(protocol, Context.Get<IProtocolManager>().FindBestProtocol(null, identification).GetType().Name);
			Assert.Equal(type, Context.Get<IInverterManager>().FindBestInverterType(identification).GetType().Name);
		}

		[Fact]
		public void TheGenericProtocolSearchesPortsOfAnyInverter()
		{
			// The generic protocol is the fallback used for searching, and its finder is an
			// InverterFinder.
			IProtocol protocol = Context.Get<IProtocolManager>().FindGenericProtocol(null);

			Assert.Equal(typeof(GenericProtocol), protocol.GetType());
			Assert.Equal(typeof(InverterFinder), protocol.CreateFinder(null, new ConfigurationValueCollection()).GetType());
		}

		[Theory]
		[InlineData(113, "1.2.16")]
		[InlineData(113, "1.2.17")]
		[InlineData(3, "1.5")]
		public void DefinitionFilesOfEveryFirmwareEndInTheCommonSettings(int variant, string firmware)
		{
			// CreateInverterInstance picks the type from the identification, and the same
			// identification then selects the protocol; each row must load definitions reaching
			// the shared serial-number setting and the Information view.
			IInverter inverter = Context.Get<IInverterManager>().CreateInverterInstance(Identification(variant, firmware: firmware));
			IProtocol protocol = Context.Get<IProtocolManager>().FindBestProtocol(null, inverter.Identification);

			InverterSetting serialNumber = inverter.Type.FindSupportedSetting(inverter, "GlobalData_SerNr");
			ISettingImplementation implementation = protocol.FindSettingImplementation(inverter, "GlobalData_SerNr");

			Assert.Equal(typeof(string), serialNumber.DataType);
			Assert.Equal(typeof(StringSettingCommand), implementation.CommandType);
			Assert.Equal(0x01, implementation.ReadSubCommandID);
			Assert.Contains(inverter.Type.GetViews(inverter), view => view.ID == "Information");
		}

		#endregion

		#region Firmware

		private static string HexRecord(int type, int address, params byte[] data)
		{
			// Intel HEX layout: byte count, big-endian 16-bit address, record type, data, then a
			// checksum.
			List<byte> bytes = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type };
			bytes.AddRange(data);
			byte sum = 0;
			bytes.ForEach(b => sum += b);
			// The checksum is the two's complement of the byte sum, so all bytes sum to zero mod
			// 256; for the end record ":00000001FF" the sum is 1 and -1 gives 0xFF.
			bytes.Add((byte)(-sum));
			return ":" + string.Concat(bytes.Select(b => b.ToString("X2")));
		}

		private static byte[] Bytes(int first, int count)
		{
			// Consecutive values; the byte cast wraps them past 255.
			return Enumerable.Range(first, count).Select(i => (byte)i).ToArray();
		}

		[Fact]
		public void FirmwareImageSplitsAnIntelHexImageIntoBlocks()
		{
			// The type 0x04 record sets the upper address to 0x0001, placing the 44 data bytes at
			// 0x10000 to 0x1002B.
			string hex = string.Join("\n",
				HexRecord(0x04, 0, 0x00, 0x01),
				HexRecord(0x00, 0x0000, Bytes(0, 16)),
				HexRecord(0x00, 0x0010, Bytes(16, 16)),
				HexRecord(0x00, 0x0020, Bytes(32, 12)),
				":00000001FF");

			FirmwareImage image = FirmwareImage.FromIntelHexFile(0, 1, IntelHexFile.Parse(hex));

			// Blocks hold 32 bytes: 44 bytes give block 0 with bytes 0 to 31 and block 1 with the
			// remaining 12.
			Assert.Equal(2, image.Blocks.Count);
			// Block numbers count from the first extended address, 0x10000.
			Assert.Equal(new ushort[] { 0, 1 }, image.Blocks.Select(b => b.BlockNumber).ToArray());
			Assert.Equal(Bytes(0, 32), image.Blocks[0].Data);
			Assert.Equal(Bytes(32, 12), image.Blocks[1].Data.Take(12).ToArray());
			// The image ends with its CRC (low byte first) and 0xA5; the rest stays erased.
			ushort crc = Crc16(Bytes(0, 44));
			Assert.Equal(new byte[] { (byte)crc, (byte)(crc >> 8), 0xA5, 0xFF }, image.Blocks[1].Data.Skip(12).Take(4).ToArray());
			// The revision is the 10 bytes ending at the last data byte: 34 to 43.
			Assert.Equal(Bytes(34, 10), image.RevisionBytes);

			// A first record that starts inside its block, and a last one that overflows it.
			image = FirmwareImage.FromIntelHexFile(0, 1, IntelHexFile.Parse(string.Join("\n",
				HexRecord(0x00, 0x0004, Bytes(4, 20)), HexRecord(0x00, 0x0018, Bytes(24, 16)), ":00000001FF")));
			// Offsets 0 to 3 were never written, so they keep the erased value 0xFF.
			Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }.Concat(Bytes(4, 28)).ToArray(), image.Blocks[0].Data);
			// Those four 0xFF bytes are part of the CRC, followed by bytes 32 to 39 of block 1.
			crc = Crc16(image.Blocks[0].Data.Concat(Bytes(32, 8)));
			Assert.Equal(Bytes(32, 8).Concat(new byte[] { (byte)crc, (byte)(crc >> 8), 0xA5, 0xFF }).ToArray(), image.Blocks[1].Data.Take(12).ToArray());
			// The data ends at byte 39, so the revision is bytes 30 to 39.
			Assert.Equal(Bytes(30, 10), image.RevisionBytes);

			// A short last record inside the block: the revision is the 10 bytes up to its end.
			image = FirmwareImage.FromIntelHexFile(0, 1, IntelHexFile.Parse(string.Join("\n",
				HexRecord(0x00, 0x0000, Bytes(0, 16)), HexRecord(0x00, 0x0010, Bytes(16, 4)), ":00000001FF")));
			Assert.Equal(Bytes(10, 10), image.RevisionBytes);
			// 16 + 4 bytes fit in one block, so the CRC, over bytes 0 to 19, sits at offset 20.
			crc = Crc16(Bytes(0, 20));
			Assert.Equal(new byte[] { (byte)crc, (byte)(crc >> 8), 0xA5 }, image.Blocks.Single().Data.Skip(20).Take(3).ToArray());
		}

		[Fact]
		public void FirmwareImageCountsSkippedBlocksAsErasedFlashInItsCrc()
		{
			string hex = string.Join("\n",
				HexRecord(0x00, 0x0000, Bytes(0, 32)),
				HexRecord(0x00, 0x0040, Bytes(64, 12)),
				":00000001FF");

			FirmwareImage image = FirmwareImage.FromIntelHexFile(0, 1, IntelHexFile.Parse(hex));

			// Addresses 0x20 to 0x3F get no data, so block 1 is not emitted and the numbers jump
			// from 0 to 2.
			Assert.Equal(new ushort[] { 0, 2 }, image.Blocks.Select(b => b.BlockNumber).ToArray());
			// The missing block still counts as 32 bytes of 0xFF in the CRC, between the two
			// written ranges.
			ushort crc = Crc16(Bytes(0, 32).Concat(Enumerable.Repeat((byte)0xFF, 32)).Concat(Bytes(64, 12)));
			Assert.Equal(new byte[] { (byte)crc, (byte)(crc >> 8), 0xA5 }, image.Blocks[1].Data.Skip(12).Take(3).ToArray());
		}

		#endregion

		#region Inverter on a bus

		/// <summary>
		/// A bus in memory: each device keeps the data written to a command and sub command and
		/// answers reads with it; an address without device does not answer.
		/// </summary>
		private class MemoryBus : IPort, IConnection
		{
			/// <summary>
			/// Keyed by address, then by (command &lt;&lt; 8) | sub command with the write bit
			/// cleared; command 0x01, sub command 0x02 gives key 0x0102.
			/// </summary>
			public readonly Dictionary<int, Dictionary<int, byte[]>> Devices = new Dictionary<int, Dictionary<int, byte[]>>();
			/// <summary>
			/// Setting IDs, or command numbers for other commands, in the order writes arrived.
			/// </summary>
			public readonly List<string> Writes = new List<string>();
			/// <summary>
			/// Open adds one and Close subtracts one, so zero after a run means every open was
			/// matched by a close.
			/// </summary>
			public int OpenCount;

			public void Add(int address, int command, int subCommand, params byte[] data)
			{
				if (!this.Devices.ContainsKey(address))
				{
					this.Devices[address] = new Dictionary<int, byte[]>();
				}
				this.Devices[address][(command << 8) | subCommand] = data;
			}

			public bool ExecuteCommand(ICommand command)
			{
				// The command's own frame is parsed back using the positions Frame lays out.
				byte[] frame = Write(command);
				int address = frame[2], commandID = frame[4], subCommand = frame[5];
				// frame[3] counts command and sub command too, so the data length is frame[3] - 2.
				byte[] data = frame.Skip(6).Take(frame[3] - 2).ToArray();
				Dictionary<int, byte[]> device;
				if (!this.Devices.TryGetValue(address, out device))
				{
					// An address with no device answers nothing, which is reported as a timeout.
					command.SetState(CommandState.TimeOut);
					return false;
				}

				// Clearing 0x80 makes a write and its read share one slot, so a write to sub
				// command 0x82 is read back by 0x02.
				int key = (commandID << 8) | (subCommand & 0x7F);
				if (subCommand >= 0x80)
				{
					device[key] = data;
					this.Writes.Add(command is ISettingCommand ? ((ISettingCommand)command).Setting.ID : commandID.ToString());
				}
				byte[] value;
				// A slot never filled leaves value null, and the reply then carries no data.
				device.TryGetValue(key, out value);
				// Reads and writes both get an ACK echoing the stored data, so a write's reply
				// carries the value just written.
				bool result = command.ReadFromStream(new MemoryStream(Frame(ACK, address, commandID, subCommand, value ?? new byte[0])));
				command.SetState(result ? CommandState.Succeeded : CommandState.Failed);
				return result;
			}

			public string ID { get; set; }
			public bool IsIDEqual(string id) { return this.ID == id; }
			public IInterface Interface { get { return null; } }
			public string Name { get { return "memory"; } }
			public IConnection GetConnection() { return this; }
			public bool IsOpen { get { return this.OpenCount > 0; } }
			public bool Open() { this.OpenCount++; return true; }
			public bool Close() { this.OpenCount--; return true; }
			public int DiscardReadBuffer() { return 0; }
			public IInverter Inverter { get; set; }
			public void Dispose() { }
		}

		/// <summary>
		/// A device at one address answering the identification sub commands of command 0x00 and
		/// some command 0x01 settings.
		/// </summary>
		private static MemoryBus BusWithG4At(int address)
		{
			MemoryBus bus = new MemoryBus();
			bus.Add(address, 0x00, 0x00, 0x07, 113);
			// The serial number is padded with zero bytes that the finder is expected to trim to
			// "SN0042".
			bus.Add(address, 0x00, 0x01, System.Text.Encoding.ASCII.GetBytes("SN0042\0\0\0\0\0\0\0"));
			bus.Add(address, 0x00, 0x02, System.Text.Encoding.ASCII.GetBytes("EOE12345678"));
			bus.Add(address, 0x00, 0x03, 2, 1);
			bus.Add(address, 0x00, 0x04, 1, 2, 17);
			// The recording test reads sub commands 0x05 and 0x06 as 24 December 2025 and
			// 13:14:15.
			bus.Add(address, 0x00, 0x05, 24, 12, 25);
			bus.Add(address, 0x00, 0x06, 13, 14, 15);
			bus.Add(address, 0x01, 0x00, 0);
			bus.Add(address, 0x01, 0x01, 2);
			// SetupCountry_Country lives here, under key 0x0102, starting at value 2.
			bus.Add(address, 0x01, 0x02, 2);
			return bus;
		}

		private static IInverter ConnectedInverter(MemoryBus bus, int address)
		{
			// Gives the inverter the bus, then the protocol chosen for its identification, then an
			// empty configuration, and only then connects.
			IInverter inverter = Context.Get<IInverterManager>().CreateInverterInstance(Identification(113, address: address));
			inverter.Initialize(bus);
			inverter.Initialize(Context.Get<IProtocolManager>().FindBestProtocol(null, inverter.Identification));
			inverter.Initialize(new ConfigurationValueCollection());
			inverter.Connect();
			return inverter;
		}

		[Fact]
		public void FinderFindsTheAnsweringAddressesAsInvertersOfTheirType()
		{
			MemoryBus bus = BusWithG4At(7);
			// Addresses 1 to 10 are probed; every address except 7 times out.
			IInverterFinder finder = new GenericProtocol().CreateFinder(bus, new ConfigurationValueCollection());
			finder.StartAddress = 1;
			finder.LastAddress = 10;
			List<IInverter> announced = new List<IInverter>();
			finder.InverterFound += (sender, e) => announced.Add(e.Inverter);

			finder.Find();

			IInverter inverter = Assert.Single(finder.FoundInverters);
			Assert.Same(inverter, announced.Single());
			Assert.Equal(7, finder.LastFoundAddress);
			Assert.Equal(0, bus.OpenCount);
			Assert.Equal("Solivia11kG4TRInverterType", inverter.Type.GetType().Name);
			Assert.Equal("Solivia11kG4TRProtocol", inverter.Protocol.GetType().Name);
			// Type and variant come from the two bytes of sub command 0x00.
			Assert.Equal(new[] { 7, 113 }, new[] { inverter.Identification.Type, inverter.Identification.Variant });
			Assert.Equal("SN0042", inverter.Identification.ID);
			Assert.Equal("EOE12345678", inverter.Identification.PartNumber);
			Assert.Equal(new Version(1, 2, 17), inverter.Identification.AcFirmwareRevision);
			Assert.Equal("SOLIVIA 11 EU G4 TR", inverter.Identification.Description);
		}

		[Fact]
		public void StoringWritesTheEepromRequestLastAndClearsTheUnstoredChanges()
		{
			MemoryBus bus = BusWithG4At(3);
			IInverter inverter = ConnectedInverter(bus, 3);
			Assert.Equal(InverterStatus.Connected, inverter.Status);

			// Without the third argument the updates are only queued; storing writes the country
			// first and the EEPROM request last, whatever order they were made in.
			inverter.UpdateSetting("Setup_UpdateEEPROM", 1);
			inverter.UpdateSetting("SetupCountry_Country", 0);
			inverter.StoreSettings();
			Assert.Equal(new[] { "SetupCountry_Country", "Setup_UpdateEEPROM" }, bus.Writes);
			Assert.False(inverter.HasUnstoredChanges);

			// With true the value goes to the bus at once, yet the change still counts as
			// unstored.
			inverter.UpdateSetting("SetupCountry_Mode", 0, true);
			Assert.True(inverter.HasUnstoredChanges);
			// GetSettingValueId maps the raw value 0 to its named value from the definitions.
			Assert.Equal("production", inverter.GetSettingValueId("SetupCountry_Mode"));
		}

		[Fact]
		public void UndoWritesBackTheValueAChangeReplaced()
		{
			MemoryBus bus = BusWithG4At(3);
			IInverter inverter = ConnectedInverter(bus, 3);
			// Loads the country setting from the bus, where it was stored as 2.
			inverter.LoadSettings(true, "SetupCountry_Country");
			Assert.Equal((byte)2, inverter.GetSettingValueValue("SetupCountry_Country"));

			inverter.UpdateSetting("SetupCountry_Country", 6, true);
			// The immediate write lands in the slot shared by the read and write sub commands.
			Assert.Equal(new byte[] { 6 }, bus.Devices[3][0x0102]);

			// Undo restores the replaced value 2, and storing writes it back to the bus.
			inverter.UndoSettings();
			inverter.StoreSettings();
			Assert.Equal(new byte[] { 2 }, bus.Devices[3][0x0102]);
		}

		[Fact]
		public void ARecordingSetReadsItsSettings()
		{
			MemoryBus bus = BusWithG4At(3);
			IInverter inverter = ConnectedInverter(bus, 3);

			// The "supportRecord" set yields exactly the date and time settings, in that order.
			InverterSettingValueCollection values = inverter.Type.CollectMeasurements(inverter, "supportRecord");

			Assert.Equal(new[] { "GlobalData_Date", "GlobalData_Time" }, values.Select(v => v.Setting.ID).ToArray());
			Assert.Equal(new DateTime(2025, 12, 24), values[0].Value);
			Assert.Equal(new TimeSpan(13, 14, 15), ((DateTime)values[1].Value).TimeOfDay);
		}

		[Fact]
		public void ErrorLogReaderReturnsNullPastTheLastLine()
		{
			MemoryBus bus = BusWithG4At(3);
			// One error log entry under command 0xFF, sub command 0x52; the test expects its
			// timestamp and category below.
			bus.Add(3, 0xFF, 0x52, 0x00, 0x01, 0x0B, 0x32, 0x84, 0x05, 0x02, 0x04);
			IInverter inverter = ConnectedInverter(bus, 3);
			IErrorLogReader reader = inverter.Protocol.CreateErrorLogReader(inverter);

			ErrorLogLine line = reader.Read(1);
			Assert.Equal(new DateTime(2025, 6, 1, 8, 16, 5), line.Timestamp);
			Assert.Equal(2, line.Category);

			// With the entry gone, the next read gets an ACK without data, which the reader
			// reports as null.
			bus.Devices[3].Remove(0xFF52);
			Assert.Null(reader.Read(2));
		}

		#endregion
	}
}
