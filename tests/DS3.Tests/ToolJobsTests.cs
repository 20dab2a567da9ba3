/*
 * Runs the client's tool jobs (recording, solar sensor setup, bin to dat conversion, installation
 * writing, batch writing and update installation) against the DeviceStandIn class fixture, which
 * serves inverters and a sensor on a serial port. The constructor calls
 * ApplicationManagement.Initialize and gives each test a fresh temporary folder, which Dispose
 * deletes. Device tests get their port through StandInPort, which checks the preload library and
 * closes the fixture's serial connection first. Results are checked by reading the written files,
 * or by finding the inverter again and reading its settings back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.MeasurementRecorders;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Updates;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Protocols.Common;
using DRANOVIK.DS3.Windows.Client;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace DS3.Tests
{
	/// <summary>
	/// The monitoring and tool jobs of the client: recording, solar sensor, bin to dat,
	/// installation, batch and updates, through the classes their forms run.
	/// </summary>
	public class ToolJobsTests : IClassFixture<DeviceStandIn>, IDisposable
	{
		/// <summary>
		/// xUnit shares one IClassFixture instance across all tests of the class, so its state
		/// outlives any single test.
		/// </summary>
		private readonly DeviceStandIn standIn;
		/// <summary>
		/// xUnit builds a new class instance per test, so each test gets its own GUID-named folder
		/// under the system temp path.
		/// </summary>
		private readonly string temp = Path.Combine(Path.GetTempPath(), "ds3-tooljobs-" + Guid.NewGuid().ToString("N"));

		public ToolJobsTests(DeviceStandIn standIn)
		{
			this.standIn = standIn;
			// This runs for every test, before the Context lookups the tests make.
			ApplicationManagement.Initialize();
			Directory.CreateDirectory(temp);
		}

		public void Dispose()
		{
			// The recursive delete removes everything written into the folder, including recorder,
			// converter and update output.
			Directory.Delete(temp, true);
		}

		#region Helpers

		/// <summary>The stand-in's serial port, its connection closed.</summary>
		private IPort StandInPort()
		{
			// Without the preload library this fails at once with its message, instead of a device
			// call failing later.
			Assert.True(standIn.PreloadActive, "The tests must run with the stand-in's preload library (LD_PRELOAD).");
			// The connection is closed before SerialPort is fetched, so every caller starts from a
			// closed connection.
			DeviceStandIn.CloseSerialConnection();
			IPort port = DeviceStandIn.SerialPort();
			Assert.NotNull(port);
			return port;
		}

		/// <summary>An inverter of the stand-in, found on its serial port.</summary>
		private IInverter StandInInverter(int address, int variant)
		{
			// The returned port is discarded; the call is made for its assertion and for closing
			// the connection.
			StandInPort();
			return DeviceStandIn.FindInverter(address, variant);
		}

		private static IInverterType Solivia11kType()
		{
			// Picks the loaded type whose runtime class name matches; Single throws if no type or
			// more than one type matches.
			return Context.Get<IInverterManager>().LoadInverterTypes().Cast<IInverterType>().Single(t => t.GetType().Name == "Solivia11kG4TRInverterType");
		}

		#endregion

		[Fact]
		public void RecordingTwoInvertersOfTheStandInWritesDatRows()
		{
			IInverter first = StandInInverter(DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant);
			IInverter second = StandInInverter(DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant);
			// Three settings are requested, but only SetupCountry_Country appears as a legend line
			// after "timestamp"; the date and time become the time at the start of each row.
			DatFileRecorder recorder = new DatFileRecorder { Settings = "GlobalData_Date,GlobalData_Time,SetupCountry_Country", Directory = temp };
			recorder.Inverters.Add(first);
			recorder.Inverters.Add(second);

			recorder.StartRecording();
			// Records for 3.5 seconds; the check below needs at least two rows per file, so the
			// recorder must sample at least twice in that time.
			Thread.Sleep(3500);
			recorder.StopRecording();

			Assert.False(recorder.IsRecording);
			// One file is written per inverter; the files are told apart below by "_address_" in
			// their names.
			Assert.Equal(2, recorder.WrittenFiles.Count);
			foreach (int address in new[] { DeviceStandIn.FirstAddress, DeviceStandIn.SecondAddress })
			{
				string[] lines = File.ReadAllLines(recorder.WrittenFiles.Single(f => f.Contains("_" + address + "_")));
				Assert.Contains("RS485 ID: " + address, lines);
				int legend = Array.IndexOf(lines, "timestamp");
				Assert.Equal("SetupCountry_Country", lines[legend + 1]);
				// Skips "timestamp", the single legend line and the blank line after it, leaving
				// only data rows.
				string[] rows = lines.Skip(legend + 3).ToArray();
				Assert.True(rows.Length >= 2, "rows: " + rows.Length);
				// Each row is an hh:mm:ss time, a tab, then the country as a whole number with two
				// decimals.
				Assert.All(rows, row => Assert.Matches(@"^\d\d:\d\d:\d\d\t\d+\.00$", row));
			}
		}

		[Fact]
		public void TheSolarSensorIsFoundStoredAndReadAsTheRecordingReadsIt()
		{
			IPort port = StandInPort();
			// The protocol is chosen from the port's interface and the sensor's part number.
			IProtocol protocol = Context.Get<IProtocolManager>().FindBestProtocol(port.Interface, new InverterIdentification { PartNumber = DatFileRecorder.SensorPartNumber });
			// Builds the finder with the same three sensor arguments that the Store call below
			// uses.
			IInverterFinder finder = protocol.CreateFinder(port, SolarSensorForm.CreateSensorConfiguration("7017", 3, 1200));
			((InverterFinder)finder).LastAddress = DeviceStandIn.SensorAddress + 1;

			finder.Find();

			// The inverters at 1 and 3 do not answer the sensor's requests.
			Assert.Equal(new[] { DeviceStandIn.SensorAddress }, finder.FoundInverters.Cast<IInverter>().Select(i => i.Identification.Address).ToArray());
			// The "old" SAD and the baud rate are set before Store: Store must overwrite SAD, and
			// Remove must later leave RS232_BaudRate in place.
			ConfigurationValueCollection configuration = new ConfigurationValueCollection { { "RS232_BaudRate", "19200" }, { "SAD", "old" } };
			SolarSensorForm.Store(configuration, port, "7017", DeviceStandIn.SensorAddress, 3, 1200);
			Assert.True(SolarSensorForm.HasSensor(configuration));
			// Reads the six keys in this order, with "" for any key that is missing, and compares
			// them with the expected values.
			Assert.Equal(new[] { "RS232", port.ID, "2", "7017", "3", "1200" }, new[] { "SInterface", "SPort", "SAddress", "sADType", "SAD", "SMaxIrradiance" }.Select(k => configuration.Get(k, "")).ToArray());

			// The sensor as MainForm.RecordSingleInverter builds it from these keys.
			InverterRegistration sensor = new InverterRegistration
			{
				Identification = new InverterIdentification { Address = DeviceStandIn.SensorAddress, PartNumber = "SolarSensor", Description = "3", AcFirmwareRevision = new Version(0, 0, 0, 0), ID = "7017" },
				Configuration = new ConfigurationValueCollection { { "SPort", port.ID }, { "SADType", "7017" }, { "SAddress", "2" }, { "SAD", "3" }, { "SMaxIrradiance", "1200" }, { "RS232_BaudRate", "9600" } },
				InterfaceID = "RS232",
				PortID = port.ID
			};
			// The registration is initialized before Connect, so that Connect can open the
			// inverter built for the sensor.
			Context.Get<IInverterManager>().InitializeInverterRegistration(sensor);
			sensor.Connect();
			// Calls CollectMeasurements with null settings; its first value is the irradiation,
			// compared below to three decimal places.
			object irradiation = sensor.Inverter.Type.CollectMeasurements(sensor.Inverter, null)[0].Value;
			sensor.Inverter.Disconnect();
			Assert.Equal(DeviceStandIn.SensorVolts * 120, Convert.ToDouble(irradiation), 3);
			SolarSensorForm.Remove(configuration);
			// Remove drops every sensor key and leaves only the baud rate.
			Assert.Equal(new[] { "RS232_BaudRate" }, configuration.Select(v => v.ID).ToArray());
		}

		[Fact]
		public void ABinFileConvertsToTheExpectedDat()
		{
			// Header: "**", a length, the fields (command, read sub command, length): date, time,
			// SetupCountry_Country, SetupScControl_LockVariant; then "**\r\n" and the records, each 11
			// bytes of its own and per field a validity byte and the value (numbers low byte first).
			List<byte> bin = new List<byte> { 0x2A, 0x2A, 0, 0, 0, 2, 0x00, 0x05, 3, 0x00, 0x06, 3, 0x01, 0x02, 1, 0x01, 0x06, 2, 0x2A, 0x2A, 0x0D, 0x0A };
			// The same records with a field that no setting of the type reads (command 0x7E) after the time.
			List<byte> unknown = new List<byte> { 0x2A, 0x2A, 0, 0, 0, 2, 0x00, 0x05, 3, 0x00, 0x06, 3, 0x7E, 0x7E, 1, 0x01, 0x02, 1, 0x01, 0x06, 2, 0x2A, 0x2A, 0x0D, 0x0A };
			// Builds two records that differ only in one byte, the loop value 5 or 6, so the two
			// output rows differ only in their time.
			foreach (byte second in new byte[] { 5, 6 })
			{
				bin.AddRange(new byte[] { 0x23, 0x23, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
				bin.AddRange(new byte[] { 0, 24, 12, 25, 0, 13, 14, second, 0, 6, 0, 0x57, 0x17 });
				unknown.AddRange(new byte[] { 0x23, 0x23, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
				// The records of the unknown file carry one more value after the time, for the
				// 0x7E field. The conversion must skip it so that both files give the same text.
				unknown.AddRange(new byte[] { 0, 24, 12, 25, 0, 13, 14, second, 0, 0x99, 0, 6, 0, 0x57, 0x17 });
			}
			string binFile = Path.Combine(temp, "log.bin");
			File.WriteAllBytes(binFile, bin.ToArray());
			File.WriteAllBytes(Path.Combine(temp, "unknown.bin"), unknown.ToArray());
			IInverterType type = Solivia11kType();
			// A found inverter of variant 111 leaves the type's ID at that variant's name.
			type.GetInverterSupport(new InverterIdentification { Variant = 111 });
			// 113 is the variant the dat header shows under "Variant:".
			IInverter inverter = BinToDatConverterForm.CreateInverter(type, 113);

			// Convert returns the paths it wrote. The file name is the records' date, as year,
			// month and day digits, prefixed to the bin file's base name.
			List<string> written = BinToDatConverterForm.Convert(binFile, inverter, temp);

			Assert.Equal(new[] { Path.Combine(temp, "20251224_log.dat") }, written);
			// The expected text is the header block, then "timestamp" and one legend line per
			// remaining field, a blank line, and one tab-separated row per record.
			string expected = string.Join(Environment.NewLine, new[]
			{
				"113", "-------------------", "SOLIVIA 11 EU G4 TR", "Serial Number: ", "RS485 ID: 0",
				"AC Firmware Revision: 0.0.0.0", "Variant: 113", "Type: 0", "Port: ---", "Baudrate: ---", "-------------------",
				"timestamp", "SetupCountry_Country", "SetupScControl_LockVariant", "",
				"13:14:05\t6.00\t5975.00", "13:14:06\t6.00\t5975.00"
			});
			Assert.Equal(expected, File.ReadAllText(written[0]));
			// The file with the unknown field must convert to exactly the same text.
			Assert.Equal(expected, File.ReadAllText(BinToDatConverterForm.Convert(Path.Combine(temp, "unknown.bin"), inverter, temp).Single()));

			// A row whose time was not read (the default time) is written, not left for ever.
			InverterSettingValueDictionary row = new InverterSettingValueDictionary();
			row["GlobalData_Date"] = new InverterSettingValue(new InverterSetting { ID = "GlobalData_Date", DataType = typeof(DateTime) }, new DateTime(2025, 12, 24));
			row["GlobalData_Time"] = new InverterSettingValue(new InverterSetting { ID = "GlobalData_Time", DataType = typeof(DateTime) }, default(DateTime));
			// CreateDatFile runs on a task with a 5 second wait, so if it never returns the test
			// fails instead of hanging.
			System.Threading.Tasks.Task print = System.Threading.Tasks.Task.Run(() => new DRANOVIK.DS3.Core.BinaryParser.DatFilePrinter().CreateDatFile(Path.Combine(temp, "unread.dat"), new List<InverterSettingValueDictionary> { row }, inverter));
			Assert.True(print.Wait(5000), "CreateDatFile does not end");
			// A row with the default time still produces a file named after the row's date.
			Assert.True(File.Exists(Path.Combine(temp, "20251224_unread.dat")));
		}

		[Fact]
		public void TheInstallationWritesTheCollectedSettingsToTheStandIn()
		{
			IInverter inverter = StandInInverter(DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant);
			inverter.Connect();
			InverterSettingValueDictionary settings = new InverterSettingValueDictionary();
			// As the panels collect them: a byte, a spin editor's decimal, a check box's bool.
			settings.Add("SystemSetup_CountryCode", new InverterSettingValue(new InverterSetting { ID = "SystemSetup_CountryCode" }, (byte)28));
			settings.Add("VdeLvdMvd_OVLimit", new InverterSettingValue(new InverterSetting { ID = "VdeLvdMvd_OVLimit" }, 258m));
			settings.Add("SystemSetup_ActivatePowerBalancingTimeout", new InverterSettingValue(new InverterSetting { ID = "SystemSetup_ActivatePowerBalancingTimeout" }, true));
			bool success;

			// WriteSettings returns a result text per key and reports overall success through the
			// out parameter; the EEPROM step is reported under Setup_UpdateEEPROM.
			Dictionary<string, string> results = InstallationWriteStep.WriteSettings(inverter, settings, out success);
			inverter.Disconnect();

			Assert.True(success, string.Join("; ", results.Select(r => r.Key + ": " + r.Value)));
			Assert.Equal("Stored", results["Setup_UpdateEEPROM"]);
			// A second, freshly found inverter reads back from the device, so the checks see
			// stored values and not the writer's own values.
			IInverter reader = StandInInverter(DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant);
			reader.LoadSettings(true, false, "SystemSetup_CountryCode", "VdeLvdMvd_OVLimit", "SystemSetup_ActivatePowerBalancingTimeout");
			Assert.Equal((byte)28, reader.GetSettingValueValue("SystemSetup_CountryCode"));
			// The decimal 258 comes back as a short and true comes back as byte 1, so the written
			// values were converted to the setting types.
			Assert.Equal((short)258, reader.GetSettingValueValue("VdeLvdMvd_OVLimit"));
			Assert.Equal((byte)1, reader.GetSettingValueValue("SystemSetup_ActivatePowerBalancingTimeout"));
		}

		[Fact]
		public void ABatchIsWrittenToTheStandInsInvertersAndAnUnsignedBatchFileIsRefused()
		{
			string unsigned = Path.Combine(temp, "batch.xml");
			File.WriteAllText(unsigned, "<settings><setting id='SetupCountry_Country' value='3' /></settings>");
			// Loading a plain XML batch file with no signature for this type throws
			// SecurityException.
			Assert.Throws<SecurityException>(() => Context.Get<IProtocolManager>().LoadBatchOperationFromFile(unsigned, Solivia11kType()));

			BatchOperation batch = new BatchOperation { InverterType = Solivia11kType() };
			IInverter probe = StandInInverter(DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant);
			// The setting is looked up on a found inverter, so the value is tied to the setting
			// the type supports for it.
			batch.Values.Add(new InverterSettingValue(probe.Type.FindSupportedSetting(probe, "SetupCountry_Country"), (byte)5));
			foreach (int[] device in new[] { new[] { DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant }, new[] { DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant } })
			{
				IInverter inverter = StandInInverter(device[0], device[1]);
				// The registrations carry the found inverter instances themselves, together with
				// their port IDs.
				batch.Inverters.Add(new InverterRegistration { Identification = inverter.Identification, Inverter = inverter, InterfaceID = "RS232", PortID = inverter.Port.ID });
			}

			Dictionary<IInverterRegistration, string> results = BatchOperationForm.Run(batch);

			// Each of the two registrations reports its one value as written.
			Assert.Equal(new[] { "1 of 1 values written.", "1 of 1 values written." }, results.Values.ToArray());
			foreach (IInverterRegistration registration in batch.Inverters)
			{
				// Run leaves every inverter disconnected.
				Assert.Equal(InverterStatus.Disconnected, registration.Inverter.Status);
				IInverter reader = StandInInverter(registration.Identification.Address, registration.Identification.Variant);
				reader.LoadSettings(true, false, "SetupCountry_Country");
				Assert.Equal((byte)5, reader.GetSettingValueValue("SetupCountry_Country"));
			}
		}

		/// <summary>The update manager with its folders in the test's folder.</summary>
		private class TemporaryUpdateManager : UpdateManager
		{
			/// <summary>
			/// Root must be set before any directory method is called. Folder creates its subfolder
			/// on every call and returns the full path.
			/// </summary>
			public string Root;
			public override string GetUpdateDirectory() { return Folder("updates"); }
			public override string GetFirmwareDirectory() { return Folder("firmware"); }
			public override string GetNewFilesDirectory() { return Folder("newfiles"); }
			/// <summary>
			/// Local update files resolve into the test's updates folder.
			/// </summary>
			public override string GetUpdateLocalFileName(Update update) { return Path.Combine(GetUpdateDirectory(), update.FileName); }
			private string Folder(string name) { return Directory.CreateDirectory(Path.Combine(Root, name)).FullName; }
		}

		[Fact]
		public void UpdatesAreFetchedAndUnpackedAndAnUnreachableLocationIsReported()
		{
			string location = Directory.CreateDirectory(Path.Combine(temp, "location")).FullName;
			// fw.zip holds one entry, inverter.firmware.zip, whose content is the ASCII text
			// "firmware". missing.zip is never created, so it is the update that must fail.
			using (ZipOutputStream zip = new ZipOutputStream(File.Create(Path.Combine(location, "fw.zip"))))
			{
				zip.PutNextEntry(new ZipEntry("inverter.firmware.zip"));
				byte[] content = Encoding.ASCII.GetBytes("firmware");
				zip.Write(content, 0, content.Length);
			}
			TemporaryUpdateManager manager = new TemporaryUpdateManager { Root = temp };
			UpdateCollection updates = new UpdateCollection
			{
				new Update { FileName = "fw.zip", Type = UpdateType.Firmwares, Version = new Version(9, 0) },
				new Update { FileName = "missing.zip", Type = UpdateType.Firmwares, Version = new Version(9, 0) }
			};

			// Fetches the updates from the location folder; the entry of fw.zip must end up in the
			// firmware folder.
			UpdateResult result = DownloadUpdatesForm.Install(manager, updates, location);

			Assert.Equal("firmware", File.ReadAllText(Path.Combine(manager.GetFirmwareDirectory(), "inverter.firmware.zip")));
			Assert.Equal(new[] { "missing.zip" }, result.FailedUpdates.Select(u => u.FileName).ToArray());
			Assert.False(result.RequiresApplicationRestart);
			// After installation no fetched archive is left in the updates folder.
			Assert.Empty(Directory.GetFiles(manager.GetUpdateDirectory()));

			// The program's update location is not reachable here: the check tells so.
			Exception failure = Assert.ThrowsAny<Exception>(() => DownloadUpdatesForm.FindUpdates(manager));
			Assert.StartsWith("The update location cannot be read", DownloadUpdatesForm.DescribeFailure(failure));
		}
	}
}
