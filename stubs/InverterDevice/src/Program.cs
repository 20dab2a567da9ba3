// Stand-in: the device stand-in (stubs/InverterDevice), not part of the program.
//
// A console program that plays one or more inverters at given bus addresses, the RS485 bus they
// share and an Ethernet gateway in front of it, for the program's device jobs where no inverter,
// bus or gateway exists. See README.md beside this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;

namespace InverterDevice
{
	/// <summary>
	/// Reads the command line into lists of device, log and sensor specs, and needs at least one
	/// device, sensor or locator and at least one of serial, TCP or locator. It then loads each
	/// device's settings through DefinitionLibrary, sets any SETTING=VALUE as the setting's initial
	/// value before the Device is built, and puts the devices and sensors on one Bus. Log lines are
	/// added only after all devices exist, so each must name one of their addresses. It then starts
	/// the servers and sleeps forever; an ArgumentException exits with 2 and prints the usage, and
	/// any other exception exits with 1.
	/// </summary>
	public static class Program
	{
		private const string Usage = @"InverterDevice - stand-in for inverters, their RS485 bus and an Ethernet gateway.

  mono InverterDevice.exe --device SPEC [--device SPEC ...] [options]

  --device ADDRESS:TYPE:VARIANT:PARTNUMBER:FIRMWARE[,serial=TEXT][,hardware=X.Y][,definition=ASSEMBLY[/FILE]][,SETTING=VALUE]
        one inverter at a bus address (1-254), e.g. 1:2:113:EOE46010287:1.2.17,definition=Solivia11kG4TR/1_2_17_Settings.xml
        TYPE and VARIANT are the high and low byte of GlobalData_InvType. The settings (commands,
        sizes, initial values) come from the definition FILE (default Settings.xml) of ASSEMBLY
        (a short name means DRANOVIK.DS3.Inverters.<name>) and its parents; without a definition,
        from CommonSettings.xml of DRANOVIK.DS3.Protocols.Common. SETTING=VALUE sets the value a
        setting holds at the start, e.g. SetupScControl_LockVariant=0 (variant lock open).
  --sensor ADDRESS[:VOLTS]
        an irradiation sensor (analog input module, 011's ASCII protocol) on the serial line at a
        module address (0-255), every channel reading VOLTS (default 5.0; 10 V = maximum irradiance)
  --log ADDRESS:CATEGORY:DETAILS[:MINUTES_AGO]
        adds a line to the error log of a device (categories and detail bits as in its Errors.xml)
  --definitions PATH
        where definition files are looked for: a folder of built assemblies (default: the folder
        of this program) or the root of the source tree; may be given more than once
  --serial PATH     answer on this end of a pseudo-terminal pair (see start.sh)
  --tcp IP:PORT     answer as an Ethernet gateway on this TCP end point (the program uses port 5550)
  --udp-locator IP  answer the gateway locator on IP, UDP port 54321
  --gateway-ip IP   the address the locator answer names (default: the --udp-locator address)
  --mac XX:XX:XX:XX:XX:XX  the MAC address the locator answer names (default: the interface's)
  --verbose         print every frame";

		public static int Main(string[] args)
		{
			try {
				return Run(args);
			} catch (ArgumentException exception) {
				Console.Error.WriteLine("InverterDevice: " + exception.Message);
				Console.Error.WriteLine(Usage);
				return 2;
			} catch (Exception exception) {
				Console.Error.WriteLine("InverterDevice: " + exception.Message);
				return 1;
			}
		}

		private static int Run(string[] args)
		{
			var library = new DefinitionLibrary();
			var deviceSpecs = new List<string>();
			var logSpecs = new List<string>();
			var sensorSpecs = new List<string>();
			var tcp = new List<IPEndPoint>();
			string serial = null, locator = null, gatewayIp = null, mac = null;
			bool verbose = false;

			for (int i = 0; i < args.Length; i++) {
				string arg = args[i];
				Func<string> value = () => {
					if (i + 1 >= args.Length)
						throw new ArgumentException(arg + " needs a value.");
					return args[++i];
				};
				switch (arg) {
					case "--device": deviceSpecs.Add(value()); break;
					case "--log": logSpecs.Add(value()); break;
					case "--sensor": sensorSpecs.Add(value()); break;
					case "--definitions": library.AddPlace(value()); break;
					case "--serial": serial = value(); break;
					case "--tcp": tcp.Add(ParseEndPoint(value())); break;
					case "--udp-locator": locator = value(); break;
					case "--gateway-ip": gatewayIp = value(); break;
					case "--mac": mac = value(); break;
					case "--verbose": verbose = true; break;
					case "-h":
					case "--help":
						Console.WriteLine(Usage);
						return 0;
					default:
						throw new ArgumentException("Unknown argument " + arg + ".");
				}
			}
			if (library.Places.Count == 0)
				library.AddPlace(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
			if (deviceSpecs.Count == 0 && sensorSpecs.Count == 0 && locator == null)
				throw new ArgumentException("No --device given.");
			if (serial == null && tcp.Count == 0 && locator == null)
				throw new ArgumentException("Give --serial, --tcp and/or --udp-locator.");

			var bus = new Bus { Verbose = verbose };
			foreach (string spec in deviceSpecs)
				bus.Add(ParseDevice(spec, library));
			foreach (string spec in logSpecs)
				AddLogLine(bus, spec);
			foreach (string spec in sensorSpecs) {
				string[] fields = spec.Split(':');
				double volts = fields.Length > 1 ? double.Parse(fields[1], CultureInfo.InvariantCulture) : 5.0;
				if (fields.Length > 2 || volts < -10 || volts > 10)
					throw new ArgumentException("--sensor " + spec + ": expected ADDRESS[:VOLTS], VOLTS from -10 to 10.");
				bus.Add(new Sensor(ParseByte(fields[0], "sensor address"), volts));
			}

			Console.WriteLine("InverterDevice: stand-in for inverters, their RS485 bus and an Ethernet gateway (no real device).");
			foreach (Device device in bus.Devices)
				Console.WriteLine("  device at " + device);
			foreach (Sensor sensor in bus.Sensors)
				Console.WriteLine("  sensor at " + sensor);

			if (serial != null) {
				new SerialServer(bus, serial).Start();
				Console.WriteLine("  serial: " + serial);
			}
			foreach (IPEndPoint endPoint in tcp) {
				new GatewayServer(bus, endPoint).Start();
				Console.WriteLine("  gateway TCP: " + endPoint);
			}
			if (locator != null) {
				IPAddress address = IPAddress.Parse(locator);
				var server = new LocatorServer(address, IPAddress.Parse(gatewayIp ?? locator), mac != null ? ParseMac(mac) : null);
				server.Start();
				Console.WriteLine("  gateway locator: {0}:{1}", address, LocatorServer.Port);
			}
			Console.WriteLine("InverterDevice: ready");
			Console.Out.Flush();
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		private static Device ParseDevice(string spec, DefinitionLibrary library)
		{
			string[] items = spec.Split(',');
			string[] fields = items[0].Split(':');
			if (fields.Length != 5)
				throw new ArgumentException("--device " + spec + ": expected ADDRESS:TYPE:VARIANT:PARTNUMBER:FIRMWARE.");
			int address = ParseByte(fields[0], "address");
			int type = ParseByte(fields[1], "type");
			int variant = ParseByte(fields[2], "variant");
			string partNumber = fields[3];
			Version firmware = ParseVersion(fields[4], "firmware");
			string serialNumber = string.Format(CultureInfo.InvariantCulture, "STANDIN{0:D3}{1:D3}", variant, address);
			Version hardware = new Version(1, 0);
			string assembly = DefinitionLibrary.ProtocolsCommon, file = DefinitionLibrary.CommonSettingsFile;
			var initial = new Dictionary<string, string>();

			foreach (string item in items.Skip(1)) {
				int equals = item.IndexOf('=');
				if (equals <= 0)
					throw new ArgumentException("--device " + spec + ": '" + item + "' is not KEY=VALUE.");
				string key = item.Substring(0, equals), value = item.Substring(equals + 1);
				switch (key) {
					case "serial":
						serialNumber = value;
						break;
					case "hardware":
						hardware = ParseVersion(value, "hardware");
						break;
					case "definition": {
						int slash = value.IndexOf('/');
						assembly = slash >= 0 ? value.Substring(0, slash) : value;
						file = slash >= 0 ? value.Substring(slash + 1) : "Settings.xml";
						if (!assembly.Contains("."))
							assembly = "DRANOVIK.DS3.Inverters." + assembly;
						break;
					}
					default:
						// A setting id: the value the device holds at the start.
						initial[key] = value;
						break;
				}
			}
			var definitions = library.LoadSettings(assembly, file);
			foreach (var pair in initial) {
				if (!definitions.ContainsKey(pair.Key))
					throw new ArgumentException("--device " + spec + ": unknown key " + pair.Key + " (no such setting).");
				definitions[pair.Key].Initial = pair.Value;
			}
			return new Device(address, type, variant, partNumber, firmware, serialNumber, hardware, definitions, assembly + "/" + file);
		}

		private static void AddLogLine(Bus bus, string spec)
		{
			string[] fields = spec.Split(':');
			if (fields.Length < 3 || fields.Length > 4)
				throw new ArgumentException("--log " + spec + ": expected ADDRESS:CATEGORY:DETAILS[:MINUTES_AGO].");
			int address = ParseByte(fields[0], "address");
			Device device = bus.Devices.FirstOrDefault(d => d.Address == address);
			if (device == null)
				throw new ArgumentException("--log " + spec + ": no device at address " + address + ".");
			int minutes = fields.Length == 4 ? int.Parse(fields[3], CultureInfo.InvariantCulture) : 0;
			DateTime t = DateTime.Now.AddMinutes(-minutes);
			device.ErrorLog.Add(new ErrorLogEntry {
				Timestamp = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second),
				Category = (byte)ParseByte(fields[1], "category"),
				Details = (byte)ParseByte(fields[2], "details")
			});
		}

		private static int ParseByte(string text, string what)
		{
			int value;
			try {
				value = SettingDefinition.ParseNumber(text);
			} catch (FormatException) {
				throw new ArgumentException(string.Format("The {0} '{1}' is no number.", what, text));
			}
			if (value < 0 || value > 255)
				throw new ArgumentException(string.Format("The {0} {1} does not fit a byte.", what, value));
			return value;
		}

		private static Version ParseVersion(string text, string what)
		{
			Version version;
			if (!Version.TryParse(text, out version))
				throw new ArgumentException(string.Format("The {0} '{1}' is no version such as 1.2.17.", what, text));
			return version;
		}

		private static IPEndPoint ParseEndPoint(string text)
		{
			int colon = text.LastIndexOf(':');
			IPAddress address;
			int port;
			if (colon <= 0 || !IPAddress.TryParse(text.Substring(0, colon), out address)
				|| !int.TryParse(text.Substring(colon + 1), out port))
				throw new ArgumentException("'" + text + "' is no IP:PORT.");
			return new IPEndPoint(address, port);
		}

		private static byte[] ParseMac(string text)
		{
			string[] parts = text.Split(':', '-');
			if (parts.Length != 6)
				throw new ArgumentException("'" + text + "' is no MAC address.");
			return parts.Select(p => byte.Parse(p, NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToArray();
		}
	}
}
