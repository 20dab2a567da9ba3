using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Core.Updates;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Windows.Client;
using DRANOVIK.Windows;
using ICSharpCode.SharpZipLib.Zip;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;

namespace DS3.Tests
{
	/// <summary>
	/// The device stand-in for the maintenance jobs: a G4 inverter (SOLIVIA 11 EU G4 TR, firmware
	/// 1.2.17) at address 1 and a SOLIVIA 2.0 EU G3 (type 4, variant 9: error log, grid selection,
	/// self test) with two error log lines at address 5, behind a serial port of this test run's
	/// own.
	/// </summary>
	public sealed class MaintenanceStandIn : IDisposable
	{
		private static readonly int testRun = Process.GetCurrentProcess().Id;
		public static readonly string PortName = "/dev/ttyUSB" + (200000 + testRun);
		public const int G4Address = 1, G4Type = 2, G4Variant = 113;
		public const int G3Address = 5, G3Type = 4, G3Variant = 9;
		/// <summary>A second G4 inverter whose variant lock is open.</summary>
		public const int OpenG4Address = 2;

		private readonly string root;

		public MaintenanceStandIn()
		{
			for (DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); directory != null; directory = directory.Parent)
			{
				if (File.Exists(Path.Combine(directory.FullName, "stubs", "InverterDevice", "start.sh")))
				{
					this.root = directory.FullName;
					break;
				}
			}
			State = Path.Combine(Path.GetTempPath(), "ds3-maintenance-tests-" + testRun);
			PreloadActive = File.ReadAllText("/proc/self/maps").Contains("libptymodem.so");
			Run("start.sh", "--port", PortName, "--no-tcp", "--state", State, "--", "--verbose",
				"--device", string.Format("{0}:{1}:{2}:EOE46010287:1.2.17,serial=MAINT113001,definition=Solivia11kG4TR/1_2_17_Settings.xml", G4Address, G4Type, G4Variant),
				"--device", string.Format("{0}:{1}:{2}:EOE46010287:1.2.17,serial=MAINT113002,definition=Solivia11kG4TR/1_2_17_Settings.xml,SetupScControl_LockVariant=0", OpenG4Address, G4Type, G4Variant),
				"--device", string.Format("{0}:{1}:{2}:EOE00000005:2.1,serial=MAINTG3005,definition=SI2000", G3Address, G3Type, G3Variant),
				"--log", G3Address + ":4:2:30", "--log", G3Address + ":7:1:10");
		}

		public string State { get; private set; }
		public bool PreloadActive { get; private set; }

		/// <summary>What the stand-in logged: every frame it answered.</summary>
		public string DeviceLog
		{
			get { return File.ReadAllText(Path.Combine(State, "device.log")); }
		}

		public void Dispose()
		{
			Run("stop.sh", "--state", State);
			Directory.Delete(State, true);
		}

		private void Run(string script, params string[] arguments)
		{
			string path = Path.Combine(this.root, "stubs", "InverterDevice", script);
			ProcessStartInfo start = new ProcessStartInfo("bash", string.Join(" ", new[] { path }.Concat(arguments).Select(a => "'" + a + "'")))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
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
	}

	/// <summary>
	/// The maintenance jobs, one test each, through the client's forms as MainForm
	/// constructs and calls them, against the device stand-in. The forms' message boxes are
	/// answered by subclasses (Yes to every question).
	/// </summary>
	public class MaintenanceJobsTests : IClassFixture<MaintenanceStandIn>
	{
		private readonly MaintenanceStandIn standIn;

		public MaintenanceJobsTests(MaintenanceStandIn standIn)
		{
			this.standIn = standIn;
			ApplicationManagement.Initialize();
		}

		#region Helpers

		/// <summary>A registration of a device on the stand-in's port, with its inverter, as the
		/// configuration holds it; connected as MainForm's ConnectSelected leaves it.</summary>
		private IInverterRegistration Registration(int address, int type, int variant, string serial, Version firmware)
		{
			Assert.True(this.standIn.PreloadActive, "The tests must run with LD_PRELOAD=<repo>/bin/libptymodem.so.");
			InverterRegistration registration = new InverterRegistration
			{
				Identification = new InverterIdentification { Address = address, Type = type, Variant = variant, ID = serial, AcFirmwareRevision = firmware },
				InterfaceID = "RS232",
				PortID = MaintenanceStandIn.PortName
			};
			registration.Configuration.Add("RS232_BaudRate", "9600");
			Context.Get<IInverterManager>().InitializeInverterRegistration(registration);
			registration.Title = registration.Inverter.Type.GetTitle(registration);
			registration.Connect();
			Assert.NotEqual(InverterStatus.Failure, registration.Inverter.Status);
			return registration;
		}

		private IInverterRegistration G4()
		{
			return Registration(MaintenanceStandIn.G4Address, MaintenanceStandIn.G4Type, MaintenanceStandIn.G4Variant, "MAINT113001", new Version(1, 2, 17));
		}

		private IInverterRegistration G3()
		{
			return Registration(MaintenanceStandIn.G3Address, MaintenanceStandIn.G3Type, MaintenanceStandIn.G3Variant, "MAINTG3005", new Version(2, 1));
		}

		/// <summary>Runs the message loop until the condition holds.</summary>
		private static void WaitFor(Func<bool> condition, int seconds, string what)
		{
			DateTime limit = DateTime.Now.AddSeconds(seconds);
			while (!condition())
			{
				Assert.True(DateTime.Now < limit, "Timed out waiting for " + what + ".");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>The device's values as a second inverter object reads them.</summary>
		private object ReadBack(IInverterRegistration registration, string id)
		{
			registration.Inverter.LoadSettings(true, false, id);
			return registration.Inverter.GetSettingValueValue(id);
		}

		private sealed class Messages : List<string>
		{
			public DialogResult Answer(string text, MessageBoxButtons buttons)
			{
				Add(text);
				return buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
			}
		}

		private sealed class TestFirmwareDownloadForm : FirmwareDownloadForm
		{
			public readonly Messages Shown = new Messages();
			public TestFirmwareDownloadForm(IInverterRegistration registration) : base(registration) { }
			protected override DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return Shown.Answer(text, buttons); }
		}

		private sealed class TestCountrySettingForm : CountrySettingForm
		{
			public readonly Messages Shown = new Messages();
			public TestCountrySettingForm(IInverterRegistration registration) : base(registration) { }
			protected override DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return Shown.Answer(text, buttons); }
		}

		private sealed class TestAutoSetupForm : AutoSetupForm
		{
			public readonly Messages Shown = new Messages();
			public TestAutoSetupForm(IInverterRegistration registration) : base(registration) { }
			protected override DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return Shown.Answer(text, buttons); }
		}

		private sealed class TestSelfTestForm : SelfTestForm
		{
			public readonly Messages Shown = new Messages();
			public TestSelfTestForm(IInverterRegistration registration) : base(registration) { }
			protected override DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return Shown.Answer(text, buttons); }
		}

		/// <summary>The update manager with its update directory in a folder of the test.</summary>
		private sealed class FolderUpdateManager : UpdateManager
		{
			private readonly string folder;
			public FolderUpdateManager(string folder) { this.folder = folder; }
			public override string GetUpdateDirectory() { return this.folder; }
		}

		/// <summary>The program's security manager, with the profile "support" granted too.</summary>
		private sealed class SupportSecurityManager : ISecurityManager
		{
			private readonly ISecurityManager inner;
			public SupportSecurityManager(ISecurityManager inner) { this.inner = inner; }
			public ProfileCollection LoadProfiles() { return this.inner.LoadProfiles(); }
			public Profile LoadProfileByID(string id) { return this.inner.LoadProfileByID(id); }
			public bool IsProfileGranted(string profileID) { return profileID == "support" || this.inner.IsProfileGranted(profileID); }
			public ProductRegistration LoadProductRegistration() { return this.inner.LoadProductRegistration(); }
			public ProductRegistration CreateDefaultProductRegistration() { return this.inner.CreateDefaultProductRegistration(); }
			public bool ValidateXmlSignature(XmlDocument document) { return this.inner.ValidateXmlSignature(document); }
		}

		#endregion

		/// <summary>
		/// The firmware zip (update.xml and the Intel HEX image update.bin) is found by the
		/// update manager and downloaded to the G4 inverter's image controller by the protocol's
		/// downloader, block by block, up to the last block the device accepts.
		/// </summary>
		[Fact]
		public void FirmwareUpdateDownloadsTheFirmwareZipToTheG4Inverter()
		{
			string folder = Path.Combine(this.standIn.State, "updates");
			Directory.CreateDirectory(folder);
			const string zipName = "solivia11-1.2.18.firmware.zip";
			using (ZipOutputStream zip = new ZipOutputStream(File.Create(Path.Combine(folder, zipName))))
			{
				zip.PutNextEntry(new ZipEntry("update.xml"));
				byte[] xml = System.Text.Encoding.UTF8.GetBytes("<update id=\"SOLIVIA 11 EU G4 TR\" title=\"Firmware 1.2.18\" file=\"" + zipName + "\" />");
				zip.Write(xml, 0, xml.Length);
				zip.PutNextEntry(new ZipEntry("update.bin"));
				// 20 records of 16 bytes (10 blocks of 32), then the end of file record.
				string hex = string.Concat(Enumerable.Range(0, 20).Select(r =>
				{
					byte[] record = new byte[] { 16, (byte)(r * 16 >> 8), (byte)(r * 16), 0 }.Concat(Enumerable.Range(0, 16).Select(b => (byte)(r * 16 + b))).ToArray();
					byte checksum = (byte)(-record.Sum(b => b));
					return ":" + BitConverter.ToString(record).Replace("-", "") + checksum.ToString("X2") + "\n";
				})) + ":00000001FF\n";
				byte[] image = System.Text.Encoding.ASCII.GetBytes(hex);
				zip.Write(image, 0, image.Length);
			}
			IUpdateManager updateManager = Context.Get<IUpdateManager>();
			Context.RegisterService<IUpdateManager>(new FolderUpdateManager(folder));
			IInverterRegistration registration = G4();

			try
			{
				using (TestFirmwareDownloadForm form = new TestFirmwareDownloadForm(registration) { IsRecovery = true })
				{
					form.Show();
					WaitFor(() => form.Updates != null, 10, "the firmware updates");
					Assert.Equal("Firmware 1.2.18", form.SelectedUpdate.Title);
					Assert.Equal("IMG", form.SelectedController.Function);

					Assert.True(form.StartDownload());
					WaitFor(() => !form.IsDownloading, 60, "the end of the download");

					Assert.Equal(AcFirmwareUpdateResponce.OK, form.Result);
					string okMessage = new System.Resources.ResourceManager("DRANOVIK.DS3.Windows.Client.Properties.FirmwareDownloadForm", typeof(FirmwareDownloadForm).Assembly)
						.GetString("FirmwareDownload_OK_Message");
					Assert.Contains(okMessage, form.Shown);
					// The image controller (internal address 9) got the session and the last block.
					Assert.Contains("cmd 0xFA/0x01 data [09-", this.standIn.DeviceLog);
					Assert.Contains("cmd 0xFA/0x03", this.standIn.DeviceLog);
				}
			}
			finally
			{
				Context.RegisterService<IUpdateManager>(updateManager);
			}
		}

		/// <summary>
		/// The error log of the G3 inverter is read line by line through the protocol's
		/// error log reader; the G4 inverter's logs are the values its type's log details name.
		/// </summary>
		[Fact]
		public void ErrorLogsShowTheG3LogLinesAndTheG4LogValues()
		{
			IInverterRegistration g3 = G3();
			using (ErrorLogsForm form = new ErrorLogsForm(g3))
			{
				form.Show();
				WaitFor(() => form.Lines.Count == 2 && !form.IsReading, 20, "the error log");
				Assert.Equal(new byte[] { 4, 7 }, form.Lines.Select(l => l.Category).ToArray());
				Assert.Equal(new byte[] { 2, 1 }, form.Lines.Select(l => l.Details).ToArray());
				Assert.Equal(g3.Inverter.Type.GetErrorCategoryDescription(g3.Inverter, form.Lines[0]), form.DescribeCategory(form.Lines[0]));
			}

			// The G4 type describes its logs in its definition data; a file in the user data
			// folder takes the place of the embedded one.
			string logsFile = Path.Combine(ApplicationManagement.GetUserDataDirectory(), "DRANOVIK.DS3.Inverters.Solivia11kG4TR", "1_2_17_Logs.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(logsFile));
			File.WriteAllText(logsFile, "<logs title='Logs'>"
				+ "<detail id='GlobalData_SwRevAcControl' logType='Identification'><resource culture='en' text='Firmware' /></detail>"
				+ "<detail id='Log_NotInTheDevice' logType='Energy' unit='kWh' />"
				+ "</logs>");
			try
			{
				using (G4LogsViewer viewer = new G4LogsViewer(G4()))
				{
					viewer.Show();
					WaitFor(() => viewer.Values.Count == 2 && !viewer.IsReading, 20, "the G4 logs");
					Assert.Equal("Firmware", viewer.Values[0].Description);
					Assert.Equal("1.2.17", viewer.Values[0].Text);
					Assert.Null(viewer.Values[1].Value);
				}
			}
			finally
			{
				File.Delete(logsFile);
			}
		}

		/// <summary>
		/// The country setup takes the G3 inverter from production mode into installation
		/// mode, then sets the country chosen (confirmed) and normal mode; the automatic setup
		/// does the same in one go.
		/// </summary>
		[Fact]
		public void CountrySetupSetsTheCountryOfAnInverterInProductionMode()
		{
			IInverterRegistration registration = G3();
			registration.Inverter.UpdateSetting("SetupCountry_Mode", (byte)0, true);
			registration.Inverter.UpdateSetting("SetupCountry_Country", (byte)0, true);

			using (TestCountrySettingForm form = new TestCountrySettingForm(registration))
			{
				int actualized = 0;
				form.Actualized += delegate { actualized++; };
				form.Show();
				WaitFor(() => actualized == 1, 40, "the production mode");

				((RadioButton)form.Editor.Controls.Find("RB_InstallationMode", true).Single()).Checked = true;
				WaitFor(() => actualized == 2, 40, "the installation mode");
				Assert.Equal(1, Convert.ToInt32(ReadBack(registration, "SetupCountry_Mode")));

				RadComboBox countries = (RadComboBox)form.Editor.Controls.Find("CB_Countries", true).Single();
				countries.SelectedItem = countries.Items.Cast<RadItem>().Single(i => (string)i.Tag == "6");
				((Button)form.Editor.Controls.Find("B_Select", true).Single()).PerformClick();
				WaitFor(() => actualized == 3, 40, "the normal mode");

				Assert.Contains(form.Shown, m => m.Contains("\"DE\""));
				Assert.Equal(2, Convert.ToInt32(ReadBack(registration, "SetupCountry_Mode")));
				Assert.Equal(6, Convert.ToInt32(ReadBack(registration, "SetupCountry_Country")));
				Assert.Equal("DE", form.Editor.CountryText);
			}

			registration.Inverter.UpdateSetting("SetupCountry_Mode", (byte)0, true);
			using (TestAutoSetupForm form = new TestAutoSetupForm(registration))
			{
				int completed = 0;
				form.Completed += delegate { completed++; };
				form.Show();
				WaitFor(() => completed == 1, 40, "the inverter's mode");
				Assert.Equal(InstallationMode.Production, form.Mode);

				form.SelectedCountryId = 4;
				Assert.True(form.StartSetup());
				WaitFor(() => completed == 2, 60, "the automatic setup");
				Assert.True(form.IsSetUp);
				Assert.Equal(4, Convert.ToInt32(ReadBack(registration, "SetupCountry_Country")));
			}
		}

		/// <summary>
		/// Back to production needs the profile "support", which the default registration
		/// does not grant; granted, MainForm's three writes put the inverter back into production
		/// mode without a country.
		/// </summary>
		[Fact]
		public void BackToProductionNeedsSupportAndClearsTheCountry()
		{
			Assert.False(Context.Get<ISecurityManager>().IsProfileGranted("support"));

			IInverterRegistration registration = G3();
			registration.Inverter.UpdateSetting("SetupCountry_Mode", (byte)2, true);
			registration.Inverter.UpdateSetting("SetupCountry_Country", (byte)6, true);

			ISecurityManager securityManager = Context.Get<ISecurityManager>();
			Context.RegisterService<ISecurityManager>(new SupportSecurityManager(securityManager));
			try
			{
				// MainForm.BackToProduction, once its profile check has passed and it is confirmed.
				Assert.True(Context.Get<ISecurityManager>().IsProfileGranted("support"));
				registration.Inverter.UpdateSetting("SetupCountry_Mode", 0, true);
				registration.Inverter.UpdateSetting("SetupCountry_Country", 0, true);
				registration.Inverter.UpdateSetting("Setup_UpdateEEPROM", 1, true);
			}
			finally
			{
				Context.RegisterService<ISecurityManager>(securityManager);
			}

			Assert.Equal(0, Convert.ToInt32(ReadBack(registration, "SetupCountry_Mode")));
			Assert.Equal(0, Convert.ToInt32(ReadBack(registration, "SetupCountry_Country")));
			IInverterInstaller installer = registration.Inverter.Protocol.CreateInverterInstaller(registration.Inverter);
			Assert.Equal(InstallationMode.Production, installer.Mode);
			installer.Close();
		}

		/// <summary>
		/// The variant form reads the G4 inverter's variant and its variant lock; a lock of
		/// 5975 keeps the variant, an open lock lets the inverter and its registration take the new
		/// variant over.
		/// </summary>
		[Fact]
		public void SetVariantKeepsALockedVariantAndChangesAnOpenOne()
		{
			IInverterRegistration locked = G4();
			IInverterRegistration open = Registration(MaintenanceStandIn.OpenG4Address, MaintenanceStandIn.G4Type, MaintenanceStandIn.G4Variant, "MAINT113002", new Version(1, 2, 17));
			foreach (IInverterRegistration registration in new[] { locked, open })
			{
				using (SetVariantForm form = new SetVariantForm(registration))
				{
					int completed = 0;
					form.Completed += delegate { completed++; };
					form.Show();
					WaitFor(() => completed == 1, 20, "the inverter's variant");
					Assert.Equal(MaintenanceStandIn.G4Variant, form.CurrentVariant);
					Assert.Equal(registration == locked, form.IsLocked);

					Assert.Equal(registration == open, form.SetVariant(111));
					WaitFor(() => !form.IsBusy, 20, "the variant written");
					Assert.Equal(registration == open ? 111 : MaintenanceStandIn.G4Variant, registration.Identification.Variant);
				}
			}
			// The registration's new inverter object, connected as MainForm connects it.
			open.Connect();
			Assert.Equal(111, Convert.ToInt32(ReadBack(open, SetVariantForm.InverterTypeSettingID)) & 0xFF);
			Assert.Equal("SOLIVIA 10 EU G4 TR EVR", open.Identification.Description);
		}

		/// <summary>
		/// The self test form connects the G3 inverter, starts its self test and follows it
		/// in the SelfTestControl until the inverter reports it done (status DISP 6).
		/// </summary>
		[Fact]
		public void SelfTestRunsUntilTheInverterReportsItDone()
		{
			IInverterRegistration registration = G3();
			Assert.True(Context.Get<IInverterManager>().IsSelftestCapable(registration));

			TestSelfTestForm form = new TestSelfTestForm(registration);
			Assert.False(form.IsDisposed, string.Join(" ", form.Shown));
			try
			{
				form.Show(false);
				form.StartTest();
				WaitFor(() => form.LastEnding.HasValue, 30, "the end of the self test");

				Assert.Equal(EndingType.Succeeded, form.LastEnding);
				DataGridView grid = (DataGridView)form.SelfTest.Controls.Find("DGV", true).Single();
				Assert.Equal("Status DISP", grid.Rows[3].Cells[0].Value);
				Assert.Equal("6", grid.Rows[3].Cells[1].Value.ToString());
			}
			finally
			{
				form.Close();
				form.Dispose();
			}
		}
	}
}
