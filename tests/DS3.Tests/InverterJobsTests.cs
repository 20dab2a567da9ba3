/*
 * Drives the client's inverter jobs end to end: each test starts the main window, selects tree
 * nodes and clicks ribbon buttons through MainForm's own handlers, and answers the dialogs they
 * open from a timer while the handler's modal loop runs. Results are checked twice, in the view's
 * editors and through a separate IInverter from DeviceStandIn.FindInverter that reloads the
 * setting from the device. The constructor writes a configuration with two inverters in group Roof
 * on one port. Dispose stops the auto refresh timer before the base class tears the window down,
 * then closes the shared serial connection and removes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Windows;
using DRANOVIK.DS3.Windows.Client;
using Telerik.WinControls.Docking;
using Telerik.WinControls.UI;
using Xunit;

namespace DS3.Tests
{
	/// <summary>
	/// The jobs on an open inverter against the device stand-in, through MainForm's
	/// ribbon handlers and the dialogs they open: settings view, send, refresh, undo, EEPROM,
	/// settings files, snapshot, clock and disconnect. What the inverters hold is read back by
	/// inverter objects of their own, as a second program would.
	/// </summary>
	public class InverterJobsTests : ClientTestBase, IClassFixture<DeviceStandIn>
	{
		/// <summary>
		/// Serial of the second registration; the double-click test expects it in the second view.
		/// </summary>
		private const string SecondSerialNumber = "STANDIN111003";
		/// <summary>
		/// List settings the tests change; Other is used with option count 3 for Mode and 24 for
		/// Country.
		/// </summary>
		private const string Mode = "SetupCountry_Mode";
		private const string Country = "SetupCountry_Country";

		/// <summary>
		/// xUnit creates a test class instance per test, so each test gets its own folder.
		/// </summary>
		private readonly string temp = Path.Combine(Path.GetTempPath(), "ds3-inverterjobs-" + Guid.NewGuid().ToString("N"));

		public InverterJobsTests(DeviceStandIn standIn)
		{
			// Fails at once when the preload library is not loaded, rather than later on a port
			// that does not answer.
			Assert.True(standIn.PreloadActive, "The tests must run with the stand-in's preload library (LD_PRELOAD).");
			Directory.CreateDirectory(temp);
			WriteConfiguration(UserDataFile("default.xml"), Group("Roof",
				Registration("East", DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant, DeviceStandIn.FirstSerialNumber, DeviceStandIn.PortName),
				Registration("West", DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant, SecondSerialNumber, DeviceStandIn.PortName)));
			ApplicationManagement.Initialize();
		}

		public override void Dispose()
		{
			if (Window != null)
			{
				// Stopped first so an auto refresh tick cannot reach the device while the window
				// is torn down.
				Field<System.Windows.Forms.Timer>(Window, "TM_AutoRefresh").Stop();
			}
			base.Dispose();
			// The serial connection is shared in the process; it is left closed, since the
			// stand-in's port goes away with this class.
			DeviceStandIn.CloseSerialConnection();
			Directory.Delete(temp, true);
		}

		#region Helpers

		/// <summary>
		/// Loads just this setting before reading it, so the value is what the device holds now,
		/// not the client's view.
		/// </summary>
		private static object ReadFirst(string id)
		{
			IInverter inverter = DeviceStandIn.FindInverter(DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant);
			inverter.LoadSettings(true, false, id);
			return inverter.GetSettingValueValue(id);
		}

		/// <summary>
		/// Writes straight to the device, outside the client, so the device and the open view
		/// differ.
		/// </summary>
		private static void WriteFirst(string id, object value)
		{
			IInverter inverter = DeviceStandIn.FindInverter(DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant);
			inverter.UpdateSetting(id, value, true);
		}

		/// <summary>A value of a byte setting with options other than the one given.</summary>
		private static byte Other(byte value, byte count)
		{
			// Steps to the next option and wraps: with count 3, 0 gives 1, 1 gives 2 and 2 gives
			// 0; the sum is computed as int, so 255 + 1 does not overflow before the modulo.
			return (byte)((value + 1) % count);
		}

		private InverterDocumentPane ActiveDocument
		{
			get
			{
				// MainForm's ActiveDocument is non-public; a null value casts to null, which
				// Show's NotNull assertion then catches.
				return (InverterDocumentPane)Window.GetType().GetProperty("ActiveDocument", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window, null);
			}
		}

		/// <summary>Selects the inverter and shows its settings view, as the Show button does.</summary>
		private InverterDocumentPane Show(string node)
		{
			Select(node);
			Click("BE_Home_SelectionShow");
			InverterDocumentPane pane = ActiveDocument;
			Assert.NotNull(pane);
			return pane;
		}

		/// <summary>
		/// Pre-order walk: each control is yielded before its descendants, lazily through nested
		/// iterators.
		/// </summary>
		private static IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return control;
				foreach (Control child in AllControls(control))
				{
					yield return child;
				}
			}
		}

		/// <summary>The list editor of a setting in the view, chosen as its user does.</summary>
		private static void Choose(InverterDocumentPane pane, string id, byte value)
		{
			// Single throws unless exactly one editor holds the setting; the option is found by
			// comparing each item's option Tag with the value.
			ListEditor editor = AllControls(pane).OfType<ListEditor>().Single(e => e.Setting.ID == id);
			int index = editor.Items.Cast<RadComboBoxItem>().ToList().FindIndex(i => ((InverterSettingOption)i.Tag).IsValueEqual(value));
			Assert.True(index >= 0, "No option " + value + " for " + id);
			// Setting the index is what marks the view changed, which the send test checks through
			// HasChanged.
			editor.SelectedIndex = index;
			Application.DoEvents();
		}

		private static byte Shown(InverterDocumentPane pane, string id)
		{
			ListEditor editor = AllControls(pane).OfType<ListEditor>().Single(e => e.Setting.ID == id);
			// Needs a selected item; its option value is read back as a byte.
			return (byte)((InverterSettingOption)((RadComboBoxItem)editor.SelectedItem).Tag).GetValue(typeof(byte));
		}

		/// <summary>
		/// Clicks a button of the inverter tab through MainForm's handler, running the steps while
		/// the dialogs it opens are up, as Click does for the Home tab.
		/// </summary>
		private void ClickInverter(string button, params Func<bool>[] steps)
		{
			RadButtonElement element = Field<RadButtonElement>(Window, button);
			// Steps run strictly in order; the head step is polled on each tick and dequeued only
			// once it returns true.
			Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
			DateTime limit = DateTime.Now.AddMinutes(1);
			Exception failure = null;
			// A Windows Forms timer ticks on the UI thread, so it keeps running inside the modal
			// loop of any dialog the handler opens.
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					try
					{
						if (queue.Count > 0 && queue.Peek()())
						{
							queue.Dequeue();
						}
					}
					catch (Exception exception)
					{
						// The exception is kept instead of thrown from the tick and rethrown once
						// the handler has returned; clearing the queue stops further steps.
						failure = exception;
						queue.Clear();
					}
					// On a timeout with steps left, or after a failure, all dialogs are cancelled
					// so the blocking handler can return.
					if ((queue.Count > 0 && DateTime.Now > limit) || failure != null)
					{
						foreach (Form form in Dialogs())
						{
							form.DialogResult = DialogResult.Cancel;
						}
					}
				};
				timer.Start();
				Call(Window, "BE_InverterButtons_Click", element, EventArgs.Empty);
			}
			// By now the timer is disposed; pumping once more lets the window finish what the
			// handler queued.
			Application.DoEvents();
			if (failure != null)
			{
				// ExceptionDispatchInfo rethrows with the step's original stack trace.
				ExceptionDispatchInfo.Capture(failure).Throw();
			}
			Assert.True(queue.Count == 0, "The dialog steps did not all run.");
		}

		/// <summary>Runs the message loop for a while, as the program idles.</summary>
		private static void Idle(TimeSpan time)
		{
			// Pumps messages every 20 ms until the time is up, so window timers can tick in
			// between.
			for (DateTime limit = DateTime.Now + time; DateTime.Now < limit; Thread.Sleep(20))
			{
				Application.DoEvents();
			}
		}

		#endregion

		[Fact]
		public void ShowAndDoubleClickOpenTheSettingsViewWithTheValuesOfTheInverter()
		{
			Start();

			InverterDocumentPane first = Show("[1]");
			Assert.Equal(DeviceStandIn.FirstAddress, first.Registration.Identification.Address);
			RadTabStrip tabs = (RadTabStrip)AllControls(first).Single(c => c.Name == "TS");
			Assert.Contains("Information", tabs.Items.Cast<ViewTabItem>().Select(t => t.Text));
			// The editors show what the inverter answered.
			Assert.Contains(AllControls(first), c => c.Text == DeviceStandIn.FirstSerialNumber);
			Assert.Equal((byte)ReadFirst(Mode), Shown(first, Mode));

			// A double click on the other inverter opens its view beside the first.
			Select("[3]");
			// The double-click handler is called directly with the tree as sender, after selecting
			// the node.
			Call(Window, "TV_Inverters_DoubleClick", Tree, EventArgs.Empty);
			Application.DoEvents();
			DockingManager manager = Field<DockingManager>(Window, "DM");
			// Addresses are sorted because document order is not asserted.
			Assert.Equal(new[] { DeviceStandIn.FirstAddress, DeviceStandIn.SecondAddress },
				manager.Documents.Cast<object>().OfType<InverterDocumentPane>().Select(p => p.Registration.Identification.Address).OrderBy(a => a).ToArray());
			Assert.Contains(AllControls(ActiveDocument), c => c.Text == SecondSerialNumber);
		}

		[Fact]
		public void SendViewWritesTheChangedSettingToTheInverter()
		{
			// Computed from the device before Start, so the chosen mode differs from what the view
			// will show.
			byte mode = Other((byte)ReadFirst(Mode), 3);
			Start();
			InverterDocumentPane pane = Show("[1]");

			Choose(pane, Mode, mode);
			Assert.True(pane.HasChanged);
			Assert.True(Field<RadButtonElement>(Window, "BE_Inverter_SendActual").Enabled);
			ClickInverter("BE_Inverter_SendActual");

			// After sending, the view is no longer changed and the device holds the new mode.
			Assert.False(pane.HasChanged);
			Assert.Equal(mode, ReadFirst(Mode));
			// Sent but not yet stored into the EEPROM.
			Assert.True(pane.Registration.Inverter.HasUnstoredChanges);
		}

		[Fact]
		public void RefreshReadsTheInverterAgainAndAutoRefreshEverySecond()
		{
			Start();
			InverterDocumentPane pane = Show("[1]");
			byte country = Other(Shown(pane, Country), 24);

			// Changed behind the view, so only a refresh can show the new country.
			WriteFirst(Country, country);
			ClickInverter("BE_Inverter_Refresh");
			Assert.Equal(country, Shown(pane, Country));

			RadButtonElement auto = Field<RadButtonElement>(Window, "BE_Inverter_RefreshAutomatic");
			ClickInverter("BE_Inverter_RefreshAutomatic");
			// The tag reads autorefresh_off while auto refresh runs and autorefresh_on again after
			// the second click.
			Assert.Equal("autorefresh_off", auto.Tag);
			country = Other(country, 24);
			WriteFirst(Country, country);
			// 2.5 seconds of idling gives the auto refresh timer time to tick and read the new
			// country.
			Idle(TimeSpan.FromSeconds(2.5));
			Assert.Equal(country, Shown(pane, Country));

			// A second click stops it.
			ClickInverter("BE_Inverter_RefreshAutomatic");
			Assert.Equal("autorefresh_on", auto.Tag);
			Assert.False(Field<System.Windows.Forms.Timer>(Window, "TM_AutoRefresh").Enabled);
		}

		[Fact]
		public void UndoWritesBackTheValueTheSentChangeReplaced()
		{
			Start();
			InverterDocumentPane pane = Show("[1]");
			// The value before the sent change is what undo must write back to both device and
			// view.
			byte before = Shown(pane, Mode);
			Choose(pane, Mode, Other(before, 3));
			ClickInverter("BE_Inverter_SendActual");
			Assert.Equal(Other(before, 3), ReadFirst(Mode));

			ClickInverter("RE_Inverter_Undo");

			Assert.Equal(before, ReadFirst(Mode));
			Assert.Equal(before, Shown(pane, Mode));
		}

		[Fact]
		public void SaveToEepromSendsTheViewAndStoresItIntoTheEeprom()
		{
			Start();
			InverterDocumentPane pane = Show("[1]");
			byte mode = Other(Shown(pane, Mode), 3);
			Choose(pane, Mode, mode);
			bool seen = false;

			// The dialog stores at once and closes itself once the inverter confirmed.
			ClickInverter("BE_Inverter_SaveToEeprom", delegate
			{
				// Completes the step on the first tick that finds the dialog; no input is given,
				// since it closes itself.
				seen |= Dialog<UpdateEepRomForm>() != null;
				return seen;
			});

			Assert.True(seen, "The EEPROM dialog was not shown.");
			Assert.Equal(mode, ReadFirst(Mode));
			Assert.Equal((byte)1, ReadFirst(UpdateEepRomForm.UpdateEepRomSettingID));
			Assert.False(pane.Registration.Inverter.HasUnstoredChanges);
		}

		[Fact]
		public void SaveSettingsWritesAFileThatLoadSettingsWritesBack()
		{
			string file = Path.Combine(temp, "settings.xml");
			Start();
			InverterDocumentPane pane = Show("[1]");
			byte mode = Shown(pane, Mode);

			// Returns false until the save dialog is up, then fills the path and saves.
			ClickInverter("BE_SaveSettings", delegate
			{
				SettingsSaveForm dialog = Dialog<SettingsSaveForm>();
				if (dialog == null)
				{
					return false;
				}
				Field<System.Windows.Forms.TextBox>(dialog, "TB_File").Text = file;
				Field<Button>(dialog, "B_Save").PerformClick();
				return true;
			});
			Assert.Contains("id=\"" + Mode + "\"", File.ReadAllText(file));

			// Changes the device so loading the file has a difference to write back.
			WriteFirst(Mode, Other(mode, 3));
			ClickInverter("BE_LoadSettings", delegate
			{
				SettingsLoadForm dialog = Dialog<SettingsLoadForm>();
				if (dialog == null)
				{
					return false;
				}
				Field<System.Windows.Forms.TextBox>(dialog, "TB_File").Text = file;
				// ShowFile fills LV_Settings from the file before its checked entries are
				// inspected.
				Call(dialog, "ShowFile", file);
				Assert.Contains(Field<ListView>(dialog, "LV_Settings").CheckedItems.Cast<ListViewItem>(), i => ((SettingsLoadForm.Entry)i.Tag).SettingID == Mode);
				Field<Button>(dialog, "B_Write").PerformClick();
				return true;
			});

			Assert.Equal(mode, ReadFirst(Mode));
			Assert.Equal(mode, Shown(pane, Mode));
		}

		[Fact]
		public void SnapshotWritesTheValuesReadIntoACsvFile()
		{
			string file = Path.Combine(temp, "snapshot.csv");
			Start();
			Select("[1]");

			Click("BE_Home_Selection_Snapshot", EnterFileName(file));

			string[] lines = File.ReadAllLines(file);
			// Snapshot lines are "label;value" with the labels' exact spacing.
			Assert.Contains("RS485 ID: ;" + DeviceStandIn.FirstAddress, lines);
			Assert.Contains("Serial number:;" + DeviceStandIn.FirstSerialNumber, lines);
			Assert.Contains(lines, l => l.StartsWith("Installation mode:;"));
		}

		[Fact]
		public void SetClockSendsTheDateToEveryInverterOfTheGroup()
		{
			// Forty days back, so the date surely differs from today until the clock is set.
			DateTime past = DateTime.Today.AddDays(-40);
			IInverter first = DeviceStandIn.FindInverter(DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant);
			IInverter second = DeviceStandIn.FindInverter(DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant);
			foreach (IInverter inverter in new[] { first, second })
			{
				inverter.UpdateSetting("GlobalData_Date", past, true);
				inverter.LoadSettings(true, false, "GlobalData_Date");
				Assert.Equal(past, ((DateTime)inverter.GetSettingValueValue("GlobalData_Date")).Date);
			}
			Start();
			// Selecting the group makes the clock job cover both inverters.
			Select("Roof");

			Click("BE_Home_Selection_SyncClock");

			foreach (IInverter inverter in new[] { first, second })
			{
				inverter.LoadSettings(true, false, "GlobalData_Date");
				// Only the date is compared, so the time of day passing does not matter.
				Assert.Equal(DateTime.Today, ((DateTime)inverter.GetSettingValueValue("GlobalData_Date")).Date);
			}
		}

		[Fact]
		public void DisconnectClosesTheSerialPortUntilTheInverterIsUsedAgain()
		{
			Start();
			Select("[1]");
			IInverterRegistration registration = (IInverterRegistration)Tree.SelectedNode.Tag;
			IConnection connection = registration.Inverter.Port.GetConnection();
			Assert.True(connection.IsOpen);

			// radButtonElement1 is the button this test expects to close the connection.
			Click("radButtonElement1");

			Assert.False(connection.IsOpen);
			// The next selection talks to the inverter again.
			Select("[3]");
			Select("[1]");
			Assert.True(Field<RadButtonElement>(Window, "BE_Home_SelectionShow").Enabled);

			// The selection's disconnect, which the automatic setup runs, closes a connected inverter too.
			registration.Inverter.SetStatus(InverterStatus.Connected);
			Call(Window, "DisconnectSelected");
			Assert.Equal(InverterStatus.Disconnected, registration.Inverter.Status);

			// Stopping a recording that never started leaves no sensor on the port.
			Call(Window, "ConnectSelected");
			SolarSensorForm.Store(registration.Configuration, registration.Inverter.Port, "7017", DeviceStandIn.SensorAddress, 3, 1200);
			// Sets MainForm's non-public recording selection so Record has something to stop; the
			// connection's UsageCount must be unchanged afterwards.
			Window.GetType().GetField("settingsToBeRecorded", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Window, "supportRecord");
			PropertyInfo users = connection.GetType().GetProperty("UsageCount", BindingFlags.Instance | BindingFlags.NonPublic);
			int before = (int)users.GetValue(connection, null);
			Call(Window, "Record", true);
			Assert.Equal(before, (int)users.GetValue(connection, null));
			SolarSensorForm.Remove(registration.Configuration);

			// The firmware update button offers the updates for the inverter, not a recovery download.
			Select("[1]");
			// The step checks the dialog offers updates rather than recovery, then cancels every
			// dialog so the handler returns.
			Click("BE_Home_SelectionFirmwareUpdate", delegate
			{
				FirmwareDownloadForm form = Dialog<FirmwareDownloadForm>();
				if (form == null)
				{
					return false;
				}
				Assert.False(form.IsRecovery);
				foreach (Form dialog in Dialogs())
				{
					dialog.DialogResult = DialogResult.Cancel;
				}
				return true;
			});
		}
	}
}
