/*
 * Drives InverterForm and ConnectionControl as the client does, with inverter data held in memory.
 * DefinitionInverterType parses settings and views from the XML constants. RecordingInverter keeps
 * values in a dictionary and records loads, updates and stores. The tests then read the form's tab
 * strip and editors to check which views are built, what each editor shows, and what reaches the
 * inverter on store and refresh. The connection test lists the RS232 ports, first adding a linked
 * serial device name through SerialLink when /usr/bin/socat exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Views;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Windows;
using DRANOVIK.Windows;
using Telerik.WinControls.UI;
using Xunit;

namespace DS3.Tests
{
	/// <summary>
	/// The UI libraries 021 and 023 driven as the client drives them: the settings document of an
	/// inverter and the connection picker of the search.
	/// </summary>
	public class UiTests
	{
		// Definition data of an inverter type: its settings and its views, in the files' format.
		private const string SettingsXml =
			"<settings title='Test settings'>" +
			"  <setting id='Grid_MaxVoltage' title='Max voltage' type='System.Byte' usage='ReadWrite'>" +
			"    <constraint type='DRANOVIK.DS3.Core.Inverters.Constraints.NumericRangeConstraint, DRANOVIK.DS3.Core' min='0' max='250'/>" +
			"  </setting>" +
			"  <setting id='Grid_MinVoltage' title='Min voltage' type='System.Byte' usage='ReadWrite'/>" +
			"  <setting id='GlobalData_Text' title='Text' type='System.String' usage='ReadWrite'/>" +
			"</settings>";

		/// <summary>
		/// Defines three views; the third carries profile 'development', so the form must leave it
		/// out. The grid view's two byte editors use ByteRangeEditor, and the info view shows the
		/// text setting.
		/// </summary>
		private const string ViewsXml =
			"<views title='Test views'>" +
			"  <add type='view' id='grid' title='Grid'>" +
			"    <add type='group' id='limits' title='Limits'>" +
			"      <add type='editor' id='Grid_MaxVoltage' title='Maximum' control='DRANOVIK.DS3.Windows.ByteRangeEditor, DRANOVIK.DS3.Windows'/>" +
			"      <add type='editor' id='Grid_MinVoltage' title='Minimum' control='DRANOVIK.DS3.Windows.ByteRangeEditor, DRANOVIK.DS3.Windows'/>" +
			"    </add>" +
			"  </add>" +
			"  <add type='view' id='info' title='Info'>" +
			"    <add type='editor' id='GlobalData_Text' title='Text' control='DRANOVIK.DS3.Windows.StringEditor, DRANOVIK.DS3.Windows'/>" +
			"  </add>" +
			"  <add type='view' id='hidden' title='Hidden' profile='development'>" +
			"    <add type='editor' id='GlobalData_Text' control='DRANOVIK.DS3.Windows.StringEditor, DRANOVIK.DS3.Windows'/>" +
			"  </add>" +
			"</views>";

		[Fact]
		public void InverterFormBuildsATabPerViewAndAnEditorPerItemAndStoresEdits()
		{
			ApplicationManagement.Initialize();
			// Both settings and views come from the XML constants; the type's remaining members
			// throw or return fixed values.
			DefinitionInverterType type = new DefinitionInverterType(SettingsXml, ViewsXml);
			RecordingInverter inverter = new RecordingInverter(type);
			inverter.Values["Grid_MaxVoltage"] = (byte)230;
			inverter.Values["Grid_MinVoltage"] = (byte)180;
			inverter.Values["GlobalData_Text"] = "abc";
			// The registration holds this same inverter instance, so everything the form does is
			// recorded on it.
			InverterRegistration registration = new InverterRegistration { Identification = inverter.Identification, Inverter = inverter };

			using (Form host = new Form())
			{
				InverterForm form = new InverterForm();
				host.Controls.Add(form);
				// Initialize builds the tabs from the type's views for the registration's
				// inverter.
				form.Initialize(registration);

				// One tab per view the default profile may see; the "development" view is left out.
				RadTabStrip tabs = (RadTabStrip)form.Controls.Find("TS", true).Single();
				// The strip named "TS" must be the only one found; each of its items is a
				// ViewTabItem carrying its view.
				ViewTabItem[] pages = tabs.Items.Cast<ViewTabItem>().ToArray();
				Assert.Equal(new[] { "Grid", "Info" }, pages.Select(p => p.Text).ToArray());
				Assert.Equal(new[] { "grid", "info" }, pages.Select(p => p.View.ID).ToArray());

				// The first page is built at once: one editor per editor item, each showing the
				// inverter's value, and the page has read the shown settings from the inverter.
				ViewTabItem grid = pages[0];
				Assert.True(grid.HasBeenActivated);
				IViewEditorControl[] editors = grid.GetEditorControls().ToArray();
				Assert.Equal(new[] { "Grid_MaxVoltage", "Grid_MinVoltage" }, editors.Select(e => e.ViewEditor.ID).ToArray());
				ByteRangeEditor max = Assert.IsType<ByteRangeEditor>(editors[0].Editor);
				Assert.Equal(230m, max.Value);
				// The maximum of 250 comes from the NumericRangeConstraint of Grid_MaxVoltage, not
				// from the byte type.
				Assert.Equal(250m, max.Maximum);
				// LoadedIDs shows that the page asked the inverter to load the setting.
				Assert.Contains("Grid_MaxVoltage", inverter.LoadedIDs);

				// A change in the editor reaches the inverter when the view is stored.
				max.Value = 240;
				Assert.True(max.HasChanged);
				Assert.True(form.HasChanged);
				// storeview sends the one edit through UpdateSetting, recorded as "id=value", then
				// stores once.
				Assert.True(form.ExecuteCommand("storeview", null));
				Assert.Equal(new[] { "Grid_MaxVoltage=240" }, inverter.Updates.ToArray());
				Assert.Equal(1, inverter.StoreCount);

				// Later edits of the one editor are one pending change, which a refresh cancels.
				Assert.True(form.ExecuteCommand("refreshview", null));
				max.Value = 241;
				max.Value = 242;
				Assert.True(form.ExecuteCommand("refreshview", null));
				// The two edits made after the first refresh are dropped, so the page reports no
				// pending change.
				Assert.False(grid.HasChanged);

				// The other page is built when it is activated.
				ViewTabItem info = pages[1];
				Assert.False(info.HasBeenActivated);
				// Activate builds the page, and its one editor then shows the inverter's text.
				info.Activate();
				IViewEditorControl text = Assert.Single(info.GetEditorControls());
				Assert.Equal("abc", Assert.IsType<StringEditor>(text.Editor).Text);
			}

			// A date shown from the inverter is no edit, so storing does not write it back.
			inverter.Values["GlobalData_Date"] = new DateTime(2025, 3, 5);
			using (DateEditor date = new DateEditor())
			{
				// The editor reads the date from the inverter through the setting's ID.
				date.InitializeEditor(inverter, new InverterSetting { ID = "GlobalData_Date" }, null);
				// The date is shown as day.month.year without leading zeros, and showing it does
				// not count as a change.
				Assert.Equal("5.3.2025", date.Text);
				Assert.False(date.HasChanged);
			}
		}

		[Fact]
		public void ConnectionControlListsThePortsOfTheRS232Interface()
		{
			ApplicationManagement.Initialize();
			// The device number is 90 plus the current millisecond modulo 10; for example, 437 ms
			// gives /dev/ttyUSB97.
			string link = "/dev/ttyUSB" + (90 + DateTime.Now.Millisecond % 10);
			using (SerialLink serial = SerialLink.Start(link))
			{
				IInterface rs232 = Context.Get<IInterfaceManager>().LoadInterfaces().Find(i => i.ID == "RS232");
				string[] expected = rs232.GetPorts().Select(p => p.Name).ToArray();
				// Start returns null when socat is missing; then only the listing itself is
				// compared below.
				if (serial != null)
				{
					Assert.Contains(link, expected);
				}

				ConnectionControl connection = new ConnectionControl();
				connection.Initialize();

				RadComboBox ports = (RadComboBox)connection.Controls.Find("CB_Port", true).Single();
				// Initialize picks the RS232 interface, the same instance the interface manager
				// returned.
				Assert.Same(rs232, connection.Interface);
				Assert.Equal(expected, ports.Items.Cast<RadComboBoxItem>().Select(i => i.Text).ToArray());
				// Each item's Tag holds its port, in the same order as the item texts.
				Assert.Equal(expected, ports.Items.Cast<RadComboBoxItem>().Select(i => ((IPort)i.Tag).Name).ToArray());

				// The search's connection settings follow the baud rate picked last.
				RadComboBox baudRates = (RadComboBox)connection.Controls.Find("CB_BaudRate", true).Single();
				// Items are looked up by their text.
				baudRates.SelectedItem = baudRates.Items["9600"];
				// Each baud rate pick writes RS232_BaudRate into the control's configuration, and
				// the second pick replaces the first.
				Assert.Equal("9600", connection.ConfigurationValueCollection.Get("RS232_BaudRate", ""));
				baudRates.SelectedItem = baudRates.Items["19200"];
				Assert.Equal("19200", connection.ConfigurationValueCollection.Get("RS232_BaudRate", ""));
			}
		}

		/// <summary>
		/// A pseudo-terminal pair from socat, one end linked under a serial device name; null when
		/// socat is not installed.
		/// </summary>
		private sealed class SerialLink : IDisposable
		{
			private Process process;
			private string link;

			public static SerialLink Start(string link)
			{
				if (!File.Exists("/usr/bin/socat"))
				{
					return null;
				}
				// socat connects two raw pseudo-terminals without echo, the first linked under the
				// given name.
				ProcessStartInfo start = new ProcessStartInfo("/usr/bin/socat", "pty,raw,echo=0,link=" + link + " pty,raw,echo=0") { UseShellExecute = false };
				SerialLink result = new SerialLink { process = Process.Start(start), link = link };
				// Waits up to 50 × 100 ms = 5 s for the link to appear, and returns the object
				// even if it has not.
				for (int i = 0; i < 50 && !File.Exists(link); i++)
				{
					Thread.Sleep(100);
				}
				return result;
			}

			/// <summary>
			/// Ends socat with SIGTERM, so that it removes its link; the link is removed here too if
			/// it is left over.
			/// </summary>
			public void Dispose()
			{
				// If socat has not ended within 5 s of the TERM signal, it is killed outright.
				if (!process.HasExited)
				{
					using (Process kill = Process.Start(new ProcessStartInfo("/bin/kill", "-TERM " + process.Id) { UseShellExecute = false }))
					{
						kill.WaitForExit(5000);
					}
					if (!process.WaitForExit(5000))
					{
						process.Kill();
					}
				}
				// This also covers a process that had exited before Dispose was called, before its
				// handle is released.
				process.WaitForExit(5000);
				process.Dispose();
				// The link is deleted only if it still exists.
				if (File.Exists(link))
				{
					File.Delete(link);
				}
			}
		}

		/// <summary>
		/// An inverter type whose settings and views come from definition data.
		/// </summary>
		private sealed class DefinitionInverterType : IInverterType
		{
			/// <summary>
			/// Filled once in the constructor and returned as they are for any inverter.
			/// </summary>
			private readonly InverterSettingCollection settings = new InverterSettingCollection();
			private readonly ViewCollection views = new ViewCollection();

			public DefinitionInverterType(string settingsXml, string viewsXml)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(settingsXml);
				// For both settings and views, DeserializeRoot and then Deserialize are called on
				// the same root element.
				settings.DeserializeRoot(doc.DocumentElement);
				settings.Deserialize(doc.DocumentElement);
				doc = new XmlDocument();
				doc.LoadXml(viewsXml);
				views.DeserializeRoot(doc.DocumentElement);
				views.Deserialize(doc.DocumentElement);
			}

			public string ID { get; set; }
			/// <summary>
			/// Plain string equality with ID, which stays null unless it is set.
			/// </summary>
			public bool IsIDEqual(string id) { return ID == id; }

			/// <summary>
			/// Every overload ignores the inverter and the enforce flag.
			/// </summary>
			public InverterSettingCollection GetSupportedSettings(IInverter inverter) { return settings; }
			public InverterSettingCollection GetSupportedSettings(IInverter inverter, bool enforce) { return settings; }
			public InverterSetting FindSupportedSetting(IInverter inverter, string id) { return settings.FindByID(id); }
			public InverterSetting FindSupportedSetting(IInverter inverter, string id, bool enforce) { return settings.FindByID(id); }
			public ViewCollection GetViews(IInverter inverter) { return views; }

			/// <summary>
			/// Members outside settings, views, title and icon throw NotSupportedException, so any
			/// use of them fails the test.
			/// </summary>
			public SupportIndication GetInverterSupport(InverterIdentification identification) { throw new NotSupportedException(); }
			public IInverter CreateInverterInstance(InverterIdentification identification) { throw new NotSupportedException(); }
			public IInverterRegistration CreateInverterRegistration(IInverter inverter) { throw new NotSupportedException(); }
			public string GetTitle(IInverterRegistration registration) { return "Test"; }
			public ImageList GetIcon(IInverterRegistration registration) { return null; }
			public ErrorCategoryCollection GetErrors(IInverter inverter) { throw new NotSupportedException(); }
			public string GetErrorCategoryDescription(IInverter inverter, ErrorLogLine error) { throw new NotSupportedException(); }
			public List<string> GetErrorDetailDescription(IInverter inverter, ErrorLogLine error) { throw new NotSupportedException(); }
			public ErrorCategoryCollection FindErrorDescriptions(IInverter inverter, ErrorLogLine error) { throw new NotSupportedException(); }
			public G4LogDetailCollection GetLogs(IInverter inverter) { throw new NotSupportedException(); }
			public InverterInfo GetInfo() { throw new NotSupportedException(); }
			public bool IsSelftestCapable { get; set; }
			public bool IsGradable { get; set; }
			public bool HasErrorLogs { get; set; }
			public bool HasGridSelection { get; set; }
			public bool HasPasswordProtection { get; set; }
			public bool HasG4Logs { get; set; }
			public string BaseInverterModel { get; set; }
			public Dictionary<int, string> VariantNameAssignments { get; set; }
			public InverterSettingValueCollection CollectMeasurements(IInverter inverter, string settings) { throw new NotSupportedException(); }
			public InverterSettingValueCollection TakeSnapshot(IInverter inverter, string settings) { throw new NotSupportedException(); }
			public InverterProperties GetInverterProperties() { throw new NotSupportedException(); }
		}

		/// <summary>
		/// An inverter that holds its values in memory and records what the UI asks of it.
		/// </summary>
		private sealed class RecordingInverter : IInverter
		{
			/// <summary>
			/// Values holds the setting values, Updates holds "id=value" lines, LoadedIDs holds the
			/// ids passed to LoadSettings, and StoreCount counts StoreSettings calls.
			/// </summary>
			public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
			public readonly List<string> Updates = new List<string>();
			public readonly List<string> LoadedIDs = new List<string>();
			public int StoreCount;

			public RecordingInverter(IInverterType type)
			{
				Type = type;
				Identification = new InverterIdentification { ID = "0001", Description = "Test inverter", Address = 1 };
			}

			public event EventHandler<InverterStatusChangedEventArgs> StatusChanged;
			public event EventHandler<InverterSettingChangedEventArgs> SettingChanged;

			public InverterIdentification Identification { get; set; }
			public IInverterType Type { get; private set; }
			public IInverter Parent { get { return null; } }
			public IPort Port { get { return null; } }
			public IProtocol Protocol { get { return null; } }
			public ConfigurationValueCollection Configuration { get; set; }
			public InverterStatus Status { get; private set; }
			/// <summary>
			/// True only while updates exist and no store has happened yet; once StoreCount is
			/// above zero it stays false, whatever updates follow.
			/// </summary>
			public bool HasUnstoredChanges { get { return Updates.Count > 0 && StoreCount == 0; } }
			public Log Log { get { return null; } }

			public void Initialize(InverterIdentification identification, IInverterType type) { Identification = identification; Type = type; }
			public void Initialize(IInverter parent) { }
			public void Initialize(IPort port) { }
			public void Initialize(IProtocol protocol) { }
			public void Initialize(ConfigurationValueCollection configuration) { Configuration = configuration; }
			public void SetStatus(InverterStatus status) { Status = status; }
			public void Connect() { Status = InverterStatus.Connected; }
			public void Disconnect() { Status = InverterStatus.Disconnected; }
			public bool Echo() { return true; }
			public void WaitEcho() { }
			public void WaitEcho(double milliseconds) { }
			public void WaitEcho(TimeSpan timeSpan) { }
			public bool ExecuteCommand(ICommand command) { return false; }

			/// <summary>
			/// Returns null for an unknown id; the generic overload then casts that null, which
			/// throws for value types.
			/// </summary>
			public object GetSettingValueValue(string id) { object value; return Values.TryGetValue(id, out value) ? value : null; }
			public T GetSettingValueValue<T>(string id) { return (T)GetSettingValueValue(id); }
			public T GetSettingValueValue<T>(string id, T defaultValue) { object value = GetSettingValueValue(id); return value == null ? defaultValue : (T)value; }
			/// <summary>
			/// Pairs the type's definition of the setting with the current value.
			/// </summary>
			public InverterSettingValue GetSettingValueSetting(string id) { return new InverterSettingValue(Type.FindSupportedSetting(this, id), GetSettingValueValue(id)); }
			public string GetSettingValueId(string settingID) { return settingID; }

			public void UpdateSetting(string id, object value) { UpdateSetting(id, value, false); }
			/// <summary>
			/// Every update is recorded and the store flag is ignored; the value is formatted by
			/// string concatenation, so 240 becomes "Grid_MaxVoltage=240".
			/// </summary>
			public void UpdateSetting(string id, object value, bool store)
			{
				Updates.Add(id + "=" + value);
				Values[id] = value;
			}
			public void SetSetting(InverterSettingValue settingValue) { SetSetting(settingValue, false); }
			/// <summary>
			/// The value is written first, then SettingChanged is raised with setChanged passed on.
			/// </summary>
			public void SetSetting(InverterSettingValue settingValue, bool setChanged)
			{
				Values[settingValue.Setting.ID] = settingValue.Value;
				if (SettingChanged != null)
					SettingChanged(this, new InverterSettingChangedEventArgs(settingValue.Setting, settingValue.Value, setChanged));
			}

			public void LoadSettings() { }
			public void LoadSettings(bool enforce) { }
			public void LoadSettings(bool enforce, bool async) { }
			/// <summary>
			/// Only the overloads that take ids record them; the others do nothing.
			/// </summary>
			public void LoadSettings(params string[] ids) { LoadedIDs.AddRange(ids); }
			public void LoadSettings(bool enforce, params string[] ids) { LoadedIDs.AddRange(ids); }
			public void LoadSettings(bool enforce, bool async, params string[] ids) { LoadedIDs.AddRange(ids); }
			public void StoreSettings() { StoreCount++; }
			public void StoreSettings(bool updatedOnly) { StoreCount++; }
			public void UndoSettings() { }
			/// <summary>
			/// Clears the recorded updates but leaves StoreCount as it is.
			/// </summary>
			public void ResetUnstoredChanges() { Updates.Clear(); }
		}
	}
}
