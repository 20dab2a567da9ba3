using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Management;
using Xunit;

namespace DS3.Tests
{
	/// <summary>
	/// Starts the device stand-in (stubs/InverterDevice/start.sh) for the device tests: two
	/// inverters at the bus addresses 1 and 3 behind a serial port that Mono lists and behind an
	/// Ethernet gateway on loopback, and (as root) the gateway that answers the locator in a
	/// network namespace; stops it when the tests are done. Port name, gateway addresses and
	/// namespace are this test run's own, so a stand-in started by hand or another test run on
	/// the same machine can keep running.
	/// </summary>
	public sealed class DeviceStandIn : IDisposable
	{
		private static readonly int testRun = Process.GetCurrentProcess().Id;
		public static readonly string PortName = "/dev/ttyUSB" + (100000 + testRun);
		public static readonly string GatewayAddress = string.Format("127.77.{0}.{1}", testRun / 250 % 250 + 1, testRun % 250 + 1);
		private static readonly string NamespaceNet = string.Format("10.253.{0}", testRun % 250 + 1);
		/// <summary>The gateway in the network namespace, which answers the locator.</summary>
		public static readonly string LocatorAddress = NamespaceNet + ".2";
		public const int DeviceType = 2;
		public const int FirstAddress = 1, FirstVariant = 113;
		public const int SecondAddress = 3, SecondVariant = 111;
		public const string FirstSerialNumber = "TESTSERIAL001";
		/// <summary>The irradiation sensor: its module address and the volts it reads.</summary>
		public const int SensorAddress = 2;
		public const double SensorVolts = 4.5;

		private readonly string state = Path.Combine(Path.GetTempPath(), "ds3-device-tests-" + testRun);

		public DeviceStandIn()
		{
			Root = FindRoot();
			// The program opens a pseudo-terminal as its serial port only with the preload library
			// of the stand-in (see stubs/InverterDevice/README.md).
			PreloadActive = File.ReadAllText("/proc/self/maps").Contains("libptymodem.so");
			string[] devices =
			{
				"--verbose",
				"--device", string.Format("{0}:{1}:{2}:EOE46010287:1.2.17,serial={3},definition=Solivia11kG4TR/1_2_17_Settings.xml",
					FirstAddress, DeviceType, FirstVariant, FirstSerialNumber),
				"--device", string.Format("{0}:{1}:{2}:EOE46010288:1.2.9,definition=Solivia11kG4TR/Settings.xml",
					SecondAddress, DeviceType, SecondVariant),
				"--sensor", string.Format(CultureInfo.InvariantCulture, "{0}:{1}", SensorAddress, SensorVolts)
			};
			string[] common = { "--port", PortName, "--tcp", GatewayAddress + ":5550", "--state", state };
			// The locator's gateway needs a network namespace, which only root can make; without
			// it the other device jobs still run.
			WithLocator = Environment.UserName == "root";
			if (WithLocator)
			{
				try
				{
					Run("start.sh", common.Concat(new[] { "--locator", "--" }).Concat(devices).ToArray());
					return;
				}
				catch (InvalidOperationException)
				{
					WithLocator = false;
				}
			}
			Run("start.sh", common.Concat(new[] { "--" }).Concat(devices).ToArray());
		}

		public string Root { get; private set; }
		public bool PreloadActive { get; private set; }
		public bool WithLocator { get; private set; }

		public void Dispose()
		{
			// The port's connection outlives the stand-in; left open, the next class's stand-in
			// would not hear it.
			try
			{
				CloseSerialConnection();
			}
			finally
			{
				Run("stop.sh", "--state", state);
			}
		}

		/// <summary>The stand-in's serial port as the RS232 interface lists it; null when it is not listed.</summary>
		public static IPort SerialPort()
		{
			return Context.Get<IInterfaceManager>().LoadInterfaces().Cast<IInterface>().Single(i => i.ID == "RS232")
				.GetPorts().Cast<IPort>().FirstOrDefault(p => p.Name == PortName);
		}

		/// <summary>Closes the port's connection, which is shared in the process and counts its
		/// users, until it is closed: one a test left open still reads from this stand-in's
		/// pseudo-terminal.</summary>
		public static void CloseSerialConnection()
		{
			IPort port = SerialPort();
			if (port != null)
			{
				IConnection connection = port.GetConnection();
				while (connection.IsOpen && connection.Close())
				{
				}
			}
		}

		/// <summary>An inverter object of its own for an inverter of the stand-in, found on its serial port.</summary>
		public static IInverter FindInverter(int address, int variant)
		{
			IPort port = SerialPort();
			InverterIdentification identification = new InverterIdentification { Address = address, Type = DeviceType, Variant = variant };
			IProtocol protocol = Context.Get<IProtocolManager>().FindBestProtocol(port.Interface, identification);
			IInverter inverter = protocol.CreateFinder(port, new ConfigurationValueCollection()).FindInverter(identification);
			Assert.NotNull(inverter);
			return inverter;
		}

		private void Run(string script, params string[] arguments)
		{
			string path = Path.Combine(Root, "stubs", "InverterDevice", script);
			ProcessStartInfo start = new ProcessStartInfo("bash", string.Join(" ", new[] { path }.Concat(arguments).Select(a => "'" + a + "'")))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			start.EnvironmentVariables["DS3_NETNS"] = "ds3t" + testRun;
			start.EnvironmentVariables["DS3_NETNS_NET"] = NamespaceNet;
			using (Process process = Process.Start(start))
			{
				System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					throw new InvalidOperationException(script + " failed: " + output + error.Result);
				}
			}
		}

		private static string FindRoot()
		{
			for (DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); directory != null; directory = directory.Parent)
			{
				if (File.Exists(Path.Combine(directory.FullName, "stubs", "InverterDevice", "start.sh")))
				{
					return directory.FullName;
				}
			}
			throw new DirectoryNotFoundException("stubs/InverterDevice not found above " + AppDomain.CurrentDomain.BaseDirectory);
		}
	}

	/// <summary>
	/// Runs the "Ethernet" interface's gateway search in an application domain of its own, whose
	/// .config holds the program's setting EthernetBroadcastAddress, as the client's .config
	/// would (the test runner's .config is xunit's, and the interface reads the setting when it
	/// is made). Returns the names of the gateways found, which are their addresses.
	/// </summary>
	public sealed class LocatorProbe : MarshalByRefObject
	{
		public static string[] FindGateways(string broadcastAddress)
		{
			string configuration = Path.Combine(Path.GetTempPath(), "ds3-device-tests-locator-" + Process.GetCurrentProcess().Id + ".config");
			File.WriteAllText(configuration, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>"
				+ "<add key=\"EthernetBroadcastAddress\" value=\"" + broadcastAddress + "\" /></appSettings></configuration>");
			AppDomain domain = AppDomain.CreateDomain("locator", null, new AppDomainSetup
			{
				ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
				ConfigurationFile = configuration
			});
			try
			{
				LocatorProbe probe = (LocatorProbe)domain.CreateInstanceAndUnwrap(typeof(LocatorProbe).Assembly.FullName, typeof(LocatorProbe).FullName);
				return probe.Find();
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		/// <summary>Runs in the other domain: the interface class as the program loads it.</summary>
		public string[] Find()
		{
			Type type = Type.GetType("DRANOVIK.DS3.Interfaces.Ethernet.EthernetInterface, DRANOVIK.DS3.Interfaces.Ethernet", true);
			IInterface ethernet = (IInterface)Activator.CreateInstance(type);
			return ethernet.GetPorts().Cast<IPort>().Select(p => p.Name).ToArray();
		}
	}

	/// <summary>
	/// The device jobs against the device stand-in, through the program's own classes as
	/// ApplicationManagement joins them.
	/// </summary>
	public class DeviceTests : IClassFixture<DeviceStandIn>
	{
		private readonly DeviceStandIn standIn;

		public DeviceTests(DeviceStandIn standIn)
		{
			this.standIn = standIn;
			ApplicationManagement.Initialize();
		}

		#region Helpers

		private static IInterface Interface(string id)
		{
			return Context.Get<IInterfaceManager>().LoadInterfaces().Cast<IInterface>().Single(i => i.ID == id);
		}

		private IPort SerialPort()
		{
			Assert.True(standIn.PreloadActive, "The tests must run with LD_PRELOAD=" + Path.Combine(standIn.Root, "bin", "libptymodem.so") + " to open the stand-in's serial port.");
			IPort port = DeviceStandIn.SerialPort();
			Assert.True(port != null, DeviceStandIn.PortName + " is not among the serial ports.");
			return port;
		}

		private static InverterIdentification Identification(int address, int variant)
		{
			return new InverterIdentification { Address = address, Type = DeviceStandIn.DeviceType, Variant = variant };
		}

		/// <summary>The finder of the protocol that supports the identification best.</summary>
		private static IInverterFinder Finder(IPort port, InverterIdentification identification, ConfigurationValueCollection configuration)
		{
			IProtocol protocol = Context.Get<IProtocolManager>().FindBestProtocol(port.Interface, identification);
			Assert.Equal("Solivia11kG4TRProtocol", protocol.GetType().Name);
			return protocol.CreateFinder(port, configuration ?? new ConfigurationValueCollection());
		}

		#endregion

		[Fact]
		public void TheFinderFindsTheTwoDevicesOnTheSerialPortWithTheirTypeAndVariant()
		{
			IInverterFinder finder = Finder(SerialPort(), Identification(DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant), null);
			finder.StartAddress = 1;
			finder.LastAddress = 5;

			finder.Find();

			var found = finder.FoundInverters.Cast<IInverter>()
				.Select(i => new[] { i.Identification.Address, i.Identification.Type, i.Identification.Variant }).ToArray();
			Assert.Equal(new[]
			{
				new[] { DeviceStandIn.FirstAddress, DeviceStandIn.DeviceType, DeviceStandIn.FirstVariant },
				new[] { DeviceStandIn.SecondAddress, DeviceStandIn.DeviceType, DeviceStandIn.SecondVariant }
			}, found);
		}

		[Fact]
		public void ASettingStoredThroughTheInverterReadsBack()
		{
			const string id = "SystemSetup_CountryCode";
			IPort port = SerialPort();
			InverterIdentification identification = Identification(DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant);
			IInverter inverter = Finder(port, identification, null).FindInverter(identification);
			Assert.NotNull(inverter);
			inverter.LoadSettings(true, false, id);
			byte next = (byte)(inverter.GetSettingValueValue<byte>(id) + 7);

			inverter.UpdateSetting(id, next);
			inverter.StoreSettings();

			// A second inverter object knows only what the device answers.
			IInverter reader = Finder(port, identification, null).FindInverter(Identification(DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant));
			reader.LoadSettings(true, false, id);
			Assert.Equal(next, reader.GetSettingValueValue<byte>(id));
		}

		[Fact]
		public void AConnectionToTheDnsEthernetGatewayReadsTheSerialNumber()
		{
			IPort gateway = Interface("DNS Ethernet").GetPorts().Cast<IPort>().First();
			ConfigurationValueCollection configuration = new ConfigurationValueCollection();
			configuration.Add("IpAddress", DeviceStandIn.GatewayAddress);
			InverterIdentification identification = Identification(DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant);

			IInverter inverter = Finder(gateway, identification, configuration).FindInverter(identification);
			Assert.NotNull(inverter);
			inverter.LoadSettings(true, false, "GlobalData_SerNr");

			Assert.Equal(DeviceStandIn.FirstSerialNumber, inverter.GetSettingValueValue("GlobalData_SerNr"));

			// A reply that arrives in two TCP segments is read whole: a relay splits the gateway's replies.
			string relayAddress = DeviceStandIn.GatewayAddress.Replace("127.77.", "127.78.");
			System.Net.Sockets.TcpListener relay = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse(relayAddress), 5550);
			relay.Start();
			System.Threading.Tasks.Task.Run(() =>
			{
				while (true)
				{
					using (System.Net.Sockets.TcpClient client = relay.AcceptTcpClient())
					using (System.Net.Sockets.TcpClient server = new System.Net.Sockets.TcpClient(DeviceStandIn.GatewayAddress, 5550))
					{
						byte[] buffer = new byte[1024];
						int count = client.GetStream().Read(buffer, 0, buffer.Length);
						server.GetStream().Write(buffer, 0, count);
						count = server.GetStream().Read(buffer, 0, buffer.Length);
						client.GetStream().Write(buffer, 0, 10);
						System.Threading.Thread.Sleep(100);
						client.GetStream().Write(buffer, 10, count - 10);
						System.Threading.Thread.Sleep(100);
					}
				}
			});
			inverter = Finder(gateway, identification, new ConfigurationValueCollection { { "IpAddress", relayAddress } }).FindInverter(identification);
			Assert.NotNull(inverter);
			inverter.LoadSettings(true, false, "GlobalData_SerNr");
			relay.Stop();
			Assert.Equal(DeviceStandIn.FirstSerialNumber, inverter.GetSettingValueValue("GlobalData_SerNr"));
		}

		[Fact]
		public void TheEthernetLocatorFindsTheGatewayThatThenAnswers()
		{
			Assert.True(standIn.WithLocator, "The locator's gateway needs root for its network namespace.");

			string[] gateways = LocatorProbe.FindGateways(DeviceStandIn.LocatorAddress);

			Assert.Equal(new[] { DeviceStandIn.LocatorAddress }, gateways);
			// The gateway found answers on TCP, as the DNS Ethernet gateway does.
			IPort gateway = Interface("DNS Ethernet").GetPorts().Cast<IPort>().First();
			ConfigurationValueCollection configuration = new ConfigurationValueCollection();
			configuration.Add("IpAddress", gateways[0]);
			InverterIdentification identification = Identification(DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant);
			IInverter inverter = Finder(gateway, identification, configuration).FindInverter(identification);
			Assert.NotNull(inverter);
			Assert.Equal(DeviceStandIn.FirstSerialNumber, inverter.Identification.ID);
		}

		[Fact]
		public void AReadFromAnAddressWithoutDeviceFails()
		{
			IPort port = SerialPort();
			const int emptyAddress = 2;
			IInverterFinder finder = Finder(port, Identification(emptyAddress, DeviceStandIn.FirstVariant), null);
			Assert.Null(finder.FindInverter(Identification(emptyAddress, DeviceStandIn.FirstVariant)));

			// An inverter object for the empty address: its read gets no reply, which the serial
			// connection reports as a cancelled command (read time-out), and it fails the echo.
			IInverter inverter = Context.Get<IInverterManager>().CreateInverterInstance(new InverterIdentification
			{
				Address = emptyAddress,
				Type = DeviceStandIn.DeviceType,
				Variant = DeviceStandIn.FirstVariant,
				AcFirmwareRevision = new Version(1, 2, 17)
			});
			inverter.Initialize(port);
			inverter.Initialize(finder.Protocol);
			inverter.Initialize(new ConfigurationValueCollection());
			InverterSetting setting = inverter.Type.FindSupportedSetting(inverter, "GlobalData_SerNr");
			ICommand read = inverter.Protocol.CreateSettingReadCommand(inverter, setting);

			Assert.False(inverter.ExecuteCommand(read));
			Assert.Equal(CommandState.Cancelled, read.State);
			Assert.False(inverter.Echo());
		}
	}
}
