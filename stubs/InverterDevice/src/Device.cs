// Stand-in: part of the device stand-in (stubs/InverterDevice), not of the program.
//
// One inverter on the bus. It holds a value for every setting of its definition data, answers a
// read with the value it holds and keeps what a write sends. Its identity (type and variant,
// serial and part number, revisions) comes from the command line and its clock from the
// machine's clock, moved by what is written to it. Besides the settings it answers the fixed
// frames that 019 builds itself: error log lines, self test, and the two firmware downloads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace InverterDevice
{
	public sealed class ErrorLogEntry
	{
		public DateTime Timestamp;
		public byte Category;
		public byte Details;
	}

	public sealed class Device
	{
		// Fixed frames (019: ErrorLogReader, InverterSelfTester, AcFirmwareUpdateCommand,
		// MultiControllerFirmwareDownloader).
		private const int ServiceCommand = 0xFF;
		private const int SelfTestStateRead = 0x50;
		private const int SelfTestDataRead = 0x51;
		private const int ErrorLogLineRead = 0x52;
		private const int SelfTestStart = 0xD0;
		private const int AcFirmwareCommand = 0xFD;
		private const int MasterFirmwareCommand = 0xFA;
		private const int SlaveFirmwareCommand = 0xFB;

		private readonly Dictionary<string, SettingDefinition> definitions;
		private readonly Dictionary<int, SettingDefinition> reads = new Dictionary<int, SettingDefinition>();
		private readonly Dictionary<int, SettingDefinition> writes = new Dictionary<int, SettingDefinition>();
		private readonly Dictionary<string, byte[]> values = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		private TimeSpan clockOffset = TimeSpan.Zero;
		private readonly SelfTest selfTest = new SelfTest();
		private readonly AcFirmwareSession acFirmware = new AcFirmwareSession();
		private readonly Dictionary<int, ControllerFirmwareSession> controllerFirmware = new Dictionary<int, ControllerFirmwareSession>();

		public Device(int address, int type, int variant, string partNumber, Version firmware, string serialNumber,
			Version hardware, Dictionary<string, SettingDefinition> definitions, string definitionName)
		{
			Address = address;
			Type = type;
			Variant = variant;
			PartNumber = partNumber;
			Firmware = firmware;
			SerialNumber = serialNumber;
			Hardware = hardware;
			DefinitionName = definitionName;
			this.definitions = definitions;
			ErrorLog = new List<ErrorLogEntry>();

			foreach (SettingDefinition definition in definitions.Values) {
				if (definition.IsReadable)
					reads[Key(definition.Command, definition.ReadSubCommand)] = definition;
				if (definition.IsWritable)
					writes[Key(definition.Command, definition.WriteSubCommand)] = definition;
				if (definition.Children.Count == 0)
					values[definition.Id] = InitialValue(definition);
			}
		}

		public int Address { get; private set; }
		public int Type { get; private set; }
		public int Variant { get; private set; }
		public string PartNumber { get; private set; }
		public string SerialNumber { get; private set; }
		public Version Firmware { get; private set; }
		public Version Hardware { get; private set; }
		public string DefinitionName { get; private set; }
		public List<ErrorLogEntry> ErrorLog { get; private set; }
		public int SettingCount { get { return definitions.Count; } }

		/// <summary>The device's clock: the machine's clock moved by the date and time written.</summary>
		public DateTime Now { get { return DateTime.Now + clockOffset; } }

		/// <summary>Answers a request; null means no answer (a broadcast, or a frame of
		/// another kind).</summary>
		public Frame Handle(Frame request)
		{
			bool broadcast = request.Address == Frame.BroadcastAddress;
			Frame reply = HandleFixed(request) ?? HandleSetting(request);
			return broadcast ? null : reply;
		}

		#region Settings

		private Frame HandleSetting(Frame request)
		{
			SettingDefinition definition;
			int key = Key(request.Command, request.SubCommand);
			if (request.IsWrite) {
				if (!writes.TryGetValue(key, out definition))
					return request.Reply(false, null);
				if (!Store(definition, request.Data))
					return request.Reply(false, null);
				// The reply carries the value now held, which the program takes as the echo of
				// the written value.
				return request.Reply(true, Value(definition));
			}
			if (!reads.TryGetValue(key, out definition))
				return request.Reply(false, null);
			return request.Reply(true, Value(definition));
		}

		/// <summary>The bytes of a setting as the device holds them now.</summary>
		public byte[] Value(SettingDefinition definition)
		{
			if (definition.Children.Count > 0) {
				var bytes = new List<byte>();
				foreach (string id in definition.Children) {
					SettingDefinition child;
					if (definitions.TryGetValue(id, out child))
						bytes.AddRange(Value(child));
				}
				return bytes.ToArray();
			}
			switch (definition.CommandType) {
				case "DateSettingCommand": {
					DateTime now = Now;
					return Fit(new byte[] { (byte)now.Day, (byte)now.Month, (byte)(now.Year - 2000) }, definition.Size);
				}
				case "TimeSettingCommand": {
					DateTime now = Now;
					return Fit(new byte[] { (byte)now.Hour, (byte)now.Minute, (byte)now.Second }, definition.Size);
				}
			}
			return (byte[])values[definition.Id].Clone();
		}

		/// <summary>Keeps written bytes; false when they do not fit the setting.</summary>
		private bool Store(SettingDefinition definition, byte[] data)
		{
			if (definition.Children.Count > 0) {
				// The children's values one after the other, each of its own size.
				var children = definition.Children.Where(definitions.ContainsKey).Select(id => definitions[id]).ToList();
				if (data.Length != children.Sum(c => Math.Max(c.Size, Value(c).Length)))
					return false;
				int offset = 0;
				foreach (SettingDefinition child in children) {
					int size = Math.Max(child.Size, Value(child).Length);
					byte[] part = new byte[size];
					Buffer.BlockCopy(data, offset, part, 0, size);
					offset += size;
					if (!Store(child, part))
						return false;
				}
				return true;
			}
			// The variant lock: 5975 keeps the type and variant from being written.
			byte[] variantLock;
			if (definition.Id == "GlobalData_InvType" && values.TryGetValue("SetupScControl_LockVariant", out variantLock)
				&& variantLock.Length == 2 && (variantLock[0] << 8 | variantLock[1]) == 5975)
				return false;
			switch (definition.CommandType) {
				case "DateSettingCommand":
					return SetDate(data);
				case "TimeSettingCommand":
					return SetTime(data);
				case "StringSettingCommand":
					// Text up to the size, kept zero padded.
					if (definition.Size > 0 && data.Length > definition.Size)
						return false;
					values[definition.Id] = Fit(data, definition.Size > 0 ? definition.Size : data.Length);
					return true;
			}
			int expected = definition.Size > 0 ? definition.Size : values[definition.Id].Length;
			if (data.Length != expected)
				return false;
			values[definition.Id] = (byte[])data.Clone();
			return true;
		}

		private bool SetDate(byte[] data)
		{
			if (data.Length != 3 || data[1] < 1 || data[1] > 12 || data[0] < 1 || data[0] > DateTime.DaysInMonth(2000 + data[2], data[1]))
				return false;
			DateTime now = Now;
			var wanted = new DateTime(2000 + data[2], data[1], data[0], now.Hour, now.Minute, now.Second);
			clockOffset += wanted - now;
			return true;
		}

		private bool SetTime(byte[] data)
		{
			if (data.Length != 3 || data[0] > 23 || data[1] > 59 || data[2] > 59)
				return false;
			DateTime now = Now;
			var wanted = new DateTime(now.Year, now.Month, now.Day, data[0], data[1], data[2]);
			clockOffset += wanted - now;
			return true;
		}

		/// <summary>The value a setting holds at the start: the device's identity for the
		/// identification settings, else the "initial" attribute laid out as the command type
		/// lays out values, else zeros.</summary>
		private byte[] InitialValue(SettingDefinition definition)
		{
			switch (definition.Id) {
				case "GlobalData_InvType":
					return Fit(new byte[] { (byte)Type, (byte)Variant }, definition.Size);
				case "GlobalData_SerNr":
					return Fit(Encoding.ASCII.GetBytes(SerialNumber), definition.Size);
				case "GlobalData_PartNr":
					return Fit(Encoding.ASCII.GetBytes(PartNumber), definition.Size);
				case "GlobalData_HwRevAcControl":
					return VersionBytes(Hardware, definition.Size);
				case "GlobalData_SwRevAcControl":
					return VersionBytes(Firmware, definition.Size);
			}
			return Encode(definition, definition.Initial);
		}

		/// <summary>Lays out a value given as text the way the command type of the setting
		/// does (see 019 Commands).</summary>
		public static byte[] Encode(SettingDefinition definition, string text)
		{
			int size = definition.Size;
			if (text == null)
				return new byte[Math.Max(size, 0)];
			switch (definition.CommandType) {
				case "StringSettingCommand":
					return Fit(Encoding.ASCII.GetBytes(text), size > 0 ? size : text.Length);
				case "HardwareVersionSettingCommand":
				case "FirmwareVersionSettingCommand":
				case "BaseVersionSettingCommand":
					return VersionBytes(Version.Parse(text), size);
				case "DateSettingCommand":
				case "TimeSettingCommand":
					return new byte[Math.Max(size, 3)];
			}
			// Numbers: big-endian (high byte first, as Int16SettingCommand), two's complement for
			// negative values; "0x..." gives the bytes of a hex number.
			long number;
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				number = long.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			else if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				throw new FormatException(string.Format("Setting {0}: initial value '{1}' is no number for {2}.",
					definition.Id, text, definition.CommandType ?? "a command without type"));
			if (size <= 0)
				size = 1;
			byte[] bytes = new byte[size];
			for (int i = size - 1; i >= 0; i--) {
				bytes[i] = (byte)(number & 0xFF);
				number >>= 8;
			}
			return bytes;
		}

		private static byte[] VersionBytes(Version version, int size)
		{
			int[] parts = { version.Major, version.Minor, version.Build, version.Revision };
			if (size <= 0)
				size = parts.Count(p => p >= 0);
			byte[] bytes = new byte[size];
			for (int i = 0; i < size && i < parts.Length; i++)
				bytes[i] = (byte)Math.Max(parts[i], 0);
			return bytes;
		}

		private static byte[] Fit(byte[] bytes, int size)
		{
			if (size <= 0)
				return bytes;
			byte[] result = new byte[size];
			Buffer.BlockCopy(bytes, 0, result, 0, Math.Min(size, bytes.Length));
			return result;
		}

		private static int Key(int command, int subCommand)
		{
			return (command << 8) | subCommand;
		}

		#endregion

		#region Fixed frames

		private Frame HandleFixed(Frame request)
		{
			switch (request.Command) {
				case ServiceCommand:
					switch (request.SubCommand) {
						case ErrorLogLineRead:
							return ReadErrorLogLine(request);
						case SelfTestStart:
							// 0x01 starts the test, 0x00 stops it. The program may send the start
							// without data (a setting it cannot write), which starts it as well.
							if (request.Data.Length > 1)
								return request.Reply(false, null);
							if (request.Data.Length == 0 || request.Data[0] != 0)
								selfTest.Start(Now);
							else
								selfTest.Stop();
							return request.Reply(true, new[] { selfTest.IsStarted ? (byte)1 : (byte)0 });
						case SelfTestStateRead:
							return request.Reply(true, new[] { selfTest.IsStarted ? (byte)1 : (byte)0 });
						case SelfTestDataRead:
							return request.Reply(true, selfTest.Data(Now));
					}
					return null;
				case AcFirmwareCommand:
					switch (request.SubCommand) {
						case 0x80:
						case 0x81:
						case 0x82:
							return request.Reply(true, new[] { acFirmware.Handle(request.SubCommand, request.Data) });
					}
					return null;
				case MasterFirmwareCommand:
				case SlaveFirmwareCommand: {
					ControllerFirmwareSession session;
					if (!controllerFirmware.TryGetValue(request.Command, out session))
						controllerFirmware[request.Command] = session = new ControllerFirmwareSession();
					byte? answer = session.Handle(request.SubCommand, request.Data);
					return answer.HasValue ? request.Reply(true, new[] { answer.Value }) : request.Reply(false, null);
				}
			}
			return null;
		}

		/// <summary>Line index (one based, two bytes, high byte first) in; the line out as
		/// ErrorLogLineCommand reads it, or no data past the last line.</summary>
		private Frame ReadErrorLogLine(Frame request)
		{
			if (request.Data.Length != 2)
				return request.Reply(false, null);
			int index = (request.Data[0] << 8) | request.Data[1];
			if (index < 1 || index > ErrorLog.Count)
				return request.Reply(true, null);
			ErrorLogEntry entry = ErrorLog[index - 1];
			DateTime t = entry.Timestamp;
			int year = Math.Max(0, Math.Min(63, t.Year - 2000));
			byte[] data = new byte[8];
			data[0] = (byte)(index >> 8);
			data[1] = (byte)index;
			// day(5) month(4) year(6) hour(5) minute(6) second(6), packed from the high bit down.
			data[2] = (byte)((t.Day << 3) | (t.Month >> 1));
			data[3] = (byte)(((t.Month & 1) << 7) | (year << 1) | (t.Hour >> 4));
			data[4] = (byte)(((t.Hour & 0x0F) << 4) | (t.Minute >> 2));
			data[5] = (byte)(((t.Minute & 0x03) << 6) | t.Second);
			data[6] = entry.Category;
			data[7] = entry.Details;
			return request.Reply(true, data);
		}

		#endregion

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture,
				"address {0}: type {1}, variant {2}, part {3}, serial {4}, firmware {5}, hardware {6}, {7} settings from {8}",
				Address, Type, Variant, PartNumber, SerialNumber, Firmware, Hardware, SettingCount, DefinitionName);
		}
	}
}
