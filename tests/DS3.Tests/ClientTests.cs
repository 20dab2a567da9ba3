using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Configuration;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Management;
using DRANOVIK.DS3.Windows.Client;
using Telerik.WinControls.UI;
using Xunit;

namespace DS3.Tests
{
	/// <summary>
	/// Drives the client's main window the way its user does: the window is built after
	/// ApplicationManagement.Initialize from the configuration in the user data folder, the ribbon
	/// buttons go through MainForm's own click handler, and the dialogs MainForm opens are filled in
	/// and confirmed while they are up.
	/// </summary>
	public abstract class ClientTestBase : IDisposable
	{
		protected ClientTestBase()
		{
			File.Delete(UserDataFile("default.xml"));
		}

		public virtual void Dispose()
		{
			if (Window != null)
			{
				// The registrations may hold the serial port; the window itself is disposed without
				// being closed, since closing ends the process.
				foreach (IInverterGroupRegistration group in Context.Get<IConfigurationManager>().LoadUserConfiguration().InverterGroups)
				{
					foreach (IInverterRegistration registration in group.Childs)
					{
						if (registration.Inverter != null)
						{
							registration.Disconnect();
						}
					}
				}
				Window.Dispose();
			}
			File.Delete(UserDataFile("default.xml"));
		}

		protected MainForm Window { get; private set; }

		#region Helpers

		protected static string UserDataFile(string name)
		{
			return Path.Combine(ApplicationManagement.GetUserDataDirectory(), name);
		}

		protected static InverterRegistration Registration(string description, int address, int variant, string serialNumber, string port)
		{
			InverterRegistration registration = new InverterRegistration
			{
				Title = "[" + address + "] " + description,
				InterfaceID = "RS232",
				PortID = port,
				Identification = new InverterIdentification
				{
					ID = serialNumber,
					PartNumber = "EOE4601028" + address,
					Description = description,
					Type = DeviceStandIn.DeviceType,
					Variant = variant,
					Address = address,
					AcHardwareRevision = new Version(1, 0),
					AcFirmwareRevision = new Version(1, 2, 17)
				}
			};
			registration.Configuration.Add("RS232_BaudRate", "19200");
			return registration;
		}

		protected static InverterGroupRegistration Group(string title, params IInverterRegistration[] registrations)
		{
			InverterGroupRegistration group = new InverterGroupRegistration { Title = title };
			foreach (IInverterRegistration registration in registrations)
			{
				group.Childs.Add(registration);
			}
			return group;
		}

		/// <summary>Writes a configuration file the way the configuration manager stores one.</summary>
		protected static void WriteConfiguration(string fileName, params InverterGroupRegistration[] groups)
		{
			UserConfiguration configuration = new UserConfiguration();
			foreach (InverterGroupRegistration group in groups)
			{
				configuration.InverterGroups.Add(group);
			}
			XmlDocument document = new XmlDocument();
			Serializer.Serialize(document, configuration);
			document.Save(fileName);
		}

		/// <summary>The group titles of a stored configuration, each followed by its inverters' addresses.</summary>
		protected static string[] StoredGroups(string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			UserConfiguration configuration = Serializer.Deserialize<UserConfiguration>(document);
			return configuration.InverterGroups.Cast<IInverterGroupRegistration>()
				.Select(g => g.Title + string.Concat(g.Childs.Cast<IInverterRegistration>().Select(r => " " + r.Identification.Address)))
				.ToArray();
		}

		/// <summary>Builds the main window as Program.Main does, after registering the services.</summary>
		protected MainForm Start()
		{
			ApplicationManagement.Initialize();
			Window = new MainForm();
			Window.Show();
			Application.DoEvents();
			return Window;
		}

		protected static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		protected static object Call(object owner, string name, params object[] arguments)
		{
			try
			{
				return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
			}
			catch (TargetInvocationException exception)
			{
				ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
				throw;
			}
		}

		protected RadTreeView Tree
		{
			get { return Field<RadTreeView>(Window, "TV_Inverters"); }
		}

		/// <summary>The tree as text: each group title, each inverter node indented by two spaces.</summary>
		protected string[] TreeLines()
		{
			List<string> lines = new List<string>();
			foreach (RadTreeNode group in Tree.Nodes)
			{
				lines.Add(group.Text);
				lines.AddRange(group.Nodes.Cast<RadTreeNode>().Select(n => "  " + n.Text));
			}
			return lines.ToArray();
		}

		/// <summary>
		/// An inverter node's title is "[address] name", the name given by the inverter type; the
		/// tests compare the address part.
		/// </summary>
		protected static string Address(string line)
		{
			int end = line.IndexOf(']');
			return end >= 0 ? line.Substring(0, end + 1) : line;
		}

		/// <summary>The node of a group title, or of an inverter's "[address]".</summary>
		protected RadTreeNode Node(string text)
		{
			return Flatten(Tree.Nodes).Single(n => Address(n.Text) == text);
		}

		private static IEnumerable<RadTreeNode> Flatten(RadTreeNodeCollection nodes)
		{
			foreach (RadTreeNode node in nodes)
			{
				yield return node;
				foreach (RadTreeNode child in Flatten(node.Nodes))
				{
					yield return child;
				}
			}
		}

		/// <summary>Selects a node as a click on it does.</summary>
		protected void Select(string text)
		{
			Tree.SelectedNode = Node(text);
			Application.DoEvents();
		}

		/// <summary>
		/// Clicks a ribbon button of the Home tab through MainForm's handler. The steps run one after
		/// another on the UI thread while the dialogs the button opens are up; each step returns true
		/// when it is done. A dialog still open after a minute is closed, so a test fails rather than
		/// hangs.
		/// </summary>
		protected void Click(string button, params Func<bool>[] steps)
		{
			RadButtonElement element = Field<RadButtonElement>(Window, button);
			Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
			DateTime limit = DateTime.Now.AddMinutes(1);
			Exception failure = null;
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
						failure = exception;
						queue.Clear();
					}
					if ((queue.Count > 0 && DateTime.Now > limit) || failure != null)
					{
						foreach (Form form in Dialogs())
						{
							form.DialogResult = DialogResult.Cancel;
						}
					}
				};
				timer.Start();
				Call(Window, "BE_HomeButtons_Click", element, EventArgs.Empty);
			}
			Application.DoEvents();
			if (failure != null)
			{
				ExceptionDispatchInfo.Capture(failure).Throw();
			}
			Assert.True(queue.Count == 0, "The dialog steps did not all run.");
		}

		/// <summary>The open forms besides the main window.</summary>
		protected IEnumerable<Form> Dialogs()
		{
			return Application.OpenForms.Cast<Form>().Where(f => f != Window && f.Visible).ToArray();
		}

		protected T Dialog<T>() where T : Form
		{
			return Dialogs().OfType<T>().FirstOrDefault();
		}

		/// <summary>Types a title into the group dialog and confirms it.</summary>
		protected Func<bool> EnterGroupTitle(string title)
		{
			return delegate
			{
				RegistrationGroupEditForm dialog = Dialog<RegistrationGroupEditForm>();
				if (dialog == null)
				{
					return false;
				}
				Field<TextBox>(dialog, "TB_Title").Text = title;
				Field<Button>(dialog, "B_OK").PerformClick();
				return true;
			};
		}

		/// <summary>
		/// Types a file name into the file dialog that is up and presses its Open or Save button.
		/// </summary>
		protected Func<bool> EnterFileName(string fileName)
		{
			return delegate
			{
				foreach (Form dialog in Dialogs())
				{
					List<Control> controls = All(dialog).ToList();
					Button accept = controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save");
					ComboBox name = controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
					if (accept != null && name != null)
					{
						name.Text = fileName;
						accept.PerformClick();
						return true;
					}
				}
				return false;
			};
		}

		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return control;
				foreach (Control child in All(control))
				{
					yield return child;
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// The client's start and close, and the configuration jobs that need no device.
	/// </summary>
	public class ClientTests : ClientTestBase
	{
		[Fact]
		public void MainFormShowsTheSavedConfigurationInTheTree()
		{
			WriteConfiguration(UserDataFile("default.xml"), Group("Roof",
				Registration("East", 1, 113, "S1", "COM1"),
				Registration("West", 3, 111, "S3", "COM1")));

			Start();

			Assert.Equal(new[] { "Roof", "  [1]", "  [3]" }, TreeLines().Select(Address).ToArray());
			// The first group is selected at start, and the inverters have their objects.
			Assert.Same(Tree.Nodes[0], Tree.SelectedNode);
			Assert.All(Tree.Nodes[0].Nodes.Cast<RadTreeNode>(), n => Assert.NotNull(((IInverterRegistration)n.Tag).Inverter));
		}

		[Fact]
		public void ClosingTheClientStoresTheConfigurationAndTheWindowState()
		{
			string home = Path.Combine(Path.GetTempPath(), "ds3-client-" + Guid.NewGuid().ToString("N"));
			Assembly client = typeof(MainForm).Assembly;
			string company = ((AssemblyCompanyAttribute)client.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false)[0]).Company;
			string product = ((AssemblyProductAttribute)client.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
			string userData = Path.Combine(home, ".config", company, product);
			Directory.CreateDirectory(userData);
			string configuration = Path.Combine(userData, "default.xml");
			WriteConfiguration(configuration, Group("Roof",
				Registration("East", 1, 113, "S1", "COM1"),
				Registration("West", 3, 111, "S3", "COM1")));
			DateTime written = File.GetLastWriteTimeUtc(configuration);
			Thread.Sleep(1100);

			// The client as its user starts it, with a home folder of its own.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + client.Location + "\"") { UseShellExecute = false };
			start.EnvironmentVariables["HOME"] = home;
			start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
			start.EnvironmentVariables.Remove("XDG_DATA_HOME");
			List<IntPtr> before = X11Windows.Find("DS3");
			try
			{
				using (Process process = Process.Start(start))
				{
					bool opened = false;
					for (DateTime limit = DateTime.Now.AddMinutes(1); !opened && DateTime.Now < limit && !process.HasExited; Thread.Sleep(200))
					{
						opened = X11Windows.Find("DS3").Except(before).Any();
					}
					Assert.True(opened, "The main window did not open.");

					// The close box of the window. The window has its title before the program's
					// message loop runs, and may be made anew while the window is built; a close
					// that comes that early is lost, so it is repeated as a user would click again.
					for (DateTime limit = DateTime.Now.AddMinutes(1); !process.HasExited && DateTime.Now < limit; process.WaitForExit(3000))
					{
						foreach (IntPtr window in X11Windows.Find("DS3").Except(before))
						{
							X11Windows.Close(window);
						}
					}
					if (!process.HasExited)
					{
						process.Kill();
						Assert.True(false, "The client did not end after its window was closed.");
					}
					Assert.Equal(0, process.ExitCode);
				}

				Assert.True(File.GetLastWriteTimeUtc(configuration) > written, "The configuration was not stored.");
				Assert.Equal(new[] { "Roof 1 3" }, StoredGroups(configuration));
				string settings = Directory.GetFiles(home, "user.config", SearchOption.AllDirectories).Single();
				Assert.Contains("MainForm_WindowState", File.ReadAllText(settings));
			}
			finally
			{
				Directory.Delete(home, true);
			}
		}

		[Fact]
		public void NewGroupAndEditGroupSetTheTitleAndStoreTheConfiguration()
		{
			WriteConfiguration(UserDataFile("default.xml"), Group("Roof"));
			Start();

			Click("BE_HomeNew_NewGroup", EnterGroupTitle("Barn"));
			Assert.Equal(new[] { "Roof", "Barn" }, TreeLines());
			Assert.Equal(new[] { "Roof", "Barn" }, StoredGroups(UserDataFile("default.xml")));

			Select("Barn");
			Click("BE_Home_SelectionEdit", EnterGroupTitle("Barn West"));
			Assert.Equal(new[] { "Roof", "Barn West" }, TreeLines());
			Assert.Equal(new[] { "Roof", "Barn West" }, StoredGroups(UserDataFile("default.xml")));
		}

		[Fact]
		public void DeleteRemovesTheSelectedGroup()
		{
			WriteConfiguration(UserDataFile("default.xml"), Group("Roof"), Group("Barn"));
			Start();

			Select("Barn");
			Click("BE_Home_SelectionDelete");

			Assert.Equal(new[] { "Roof" }, TreeLines());
			Assert.Equal(new[] { "Roof" }, StoredGroups(UserDataFile("default.xml")));
		}

		[Fact]
		public void LoadConfigurationReadsTheChosenFile()
		{
			// An empty start: the constructor removed default.xml.
			WriteConfiguration(UserDataFile("client-test-load.xml"), Group("Barn", Registration("South", 2, 113, "S2", "COM1")));
			try
			{
				Start();

				Click("BE_LoadConfiguration", EnterFileName("client-test-load.xml"));

				Assert.Equal(new[] { "Barn", "  [2]" }, TreeLines().Select(Address).ToArray());
			}
			finally
			{
				File.Delete(UserDataFile("client-test-load.xml"));
			}
		}

		[Fact]
		public void SaveConfigurationWritesTheChosenFile()
		{
			WriteConfiguration(UserDataFile("default.xml"), Group("Roof", Registration("East", 1, 113, "S1", "COM1")));
			string saved = UserDataFile("client-test-save.xml");
			File.Delete(saved);
			try
			{
				Start();
				Assert.True(Field<RadButtonElement>(Window, "BE_SaveConfiguration").Enabled);

				Click("BE_SaveConfiguration", EnterFileName(Path.GetFileName(saved)));

				Assert.Equal(new[] { "Roof 1" }, StoredGroups(saved));
			}
			finally
			{
				File.Delete(saved);
			}
		}

		[Fact]
		public void RemoveConfigurationEmptiesTheTreeAndDeletesTheStoredConfiguration()
		{
			WriteConfiguration(UserDataFile("default.xml"), Group("Roof", Registration("East", 1, 113, "S1", "COM1")));
			Start();

			Click("BE_RemoveConfiguration");

			Assert.Empty(TreeLines());
			Assert.False(File.Exists(UserDataFile("default.xml")));
			Assert.False(Field<RadButtonElement>(Window, "BE_SaveConfiguration").Enabled);
		}
	}

	/// <summary>
	/// The configuration jobs that talk to inverters, against the device stand-in:
	/// two inverters at the bus addresses 1 and 3 behind its serial port.
	/// </summary>
	public class ClientDeviceTests : ClientTestBase, IClassFixture<DeviceStandIn>
	{
		private const string SecondSerialNumber = "STANDIN111003";

		private readonly DeviceStandIn standIn;

		public ClientDeviceTests(DeviceStandIn standIn)
		{
			this.standIn = standIn;
			Assert.True(standIn.PreloadActive, "The tests must run with the stand-in's preload library (LD_PRELOAD).");
		}

		public override void Dispose()
		{
			base.Dispose();
			// An inverter the test deleted keeps the serial port open; the port is closed as the
			// ribbon's Disconnect does, so the next test finds it closed.
			if (Window == null)
			{
				return;
			}
			DeviceStandIn.CloseSerialConnection();
		}

		/// <summary>The inverter at address 1 of the stand-in and the one at address 3, in one group.</summary>
		private void WriteStandInConfiguration()
		{
			WriteConfiguration(UserDataFile("default.xml"), Group("Roof",
				Registration("East", DeviceStandIn.FirstAddress, DeviceStandIn.FirstVariant, DeviceStandIn.FirstSerialNumber, DeviceStandIn.PortName),
				Registration("West", DeviceStandIn.SecondAddress, DeviceStandIn.SecondVariant, SecondSerialNumber, DeviceStandIn.PortName)));
		}

		[Fact]
		public void SearchAddsTheInvertersFoundOnThePortToTheConfiguration()
		{
			Start();
			Assert.True(TreeLines().Length == 0, "Tree at start: " + string.Join(" | ", TreeLines()));
			// The port and baud rate the user chose last, which the connection control offers again.
			ApplicationSettingsBase connectionSettings = (ApplicationSettingsBase)Type.GetType("DRANOVIK.Windows.Properties.Settings, DRANOVIK.Windows", true)
				.GetProperty("Default", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null, null);
			connectionSettings["LastPortId"] = DeviceStandIn.PortName;
			connectionSettings["LastBaudRate"] = "19200";

			Click("BE_HomeNew_SearchInverter",
				delegate
				{
					SearchInverterForm dialog = Dialog<SearchInverterForm>();
					if (dialog == null)
					{
						return false;
					}
					Field<Button>(dialog, "B_Search").PerformClick();
					return true;
				},
				delegate
				{
					// Once both inverters are found the search is stopped and the dialog confirmed.
					SearchInverterForm dialog = Dialog<SearchInverterForm>();
					if (Field<InverterGroupRegistration>(dialog, "found").Childs.Count < 2)
					{
						return false;
					}
					Field<Button>(dialog, "B_Search").PerformClick();
					Field<Button>(dialog, "B_OK").PerformClick();
					return true;
				});

			Assert.Equal(new[] { "Configuration", "  [1]", "  [3]" }, TreeLines().Select(Address).ToArray());
			XmlDocument stored = new XmlDocument();
			stored.Load(UserDataFile("default.xml"));
			Assert.Equal(new[] { "Configuration 1 3" }, StoredGroups(UserDataFile("default.xml")));
			Assert.Equal(new[] { DeviceStandIn.PortName, DeviceStandIn.PortName },
				stored.SelectNodes("//inverter[@interface='RS232']").Cast<XmlElement>().Select(e => e.GetAttribute("port")).ToArray());
		}

		[Fact]
		public void DeleteRemovesTheSelectedInverter()
		{
			WriteStandInConfiguration();
			Start();

			Select("[1]");
			Click("BE_Home_SelectionDelete");

			Assert.Equal(new[] { "Roof", "  [3]" }, TreeLines().Select(Address).ToArray());
			Assert.Equal(new[] { "Roof 3" }, StoredGroups(UserDataFile("default.xml")));
		}

		[Fact]
		public void SelectingANodeUpdatesTheRibbon()
		{
			WriteStandInConfiguration();
			Start();
			RadRibbonBarChunk selection = Field<RadRibbonBarChunk>(Window, "RBC_Home_Selection");
			RadButtonElement show = Field<RadButtonElement>(Window, "BE_Home_SelectionShow");

			// An inverter that answers with its serial number can be shown.
			Select("[1]");
			Assert.Equal("East", selection.Text);
			IInverter east = ((IInverterRegistration)Tree.SelectedNode.Tag).Inverter;
			Assert.True(show.Enabled, "Show disabled; the inverter is " + east.Status + ", serial number " + east.GetSettingValueValue("GlobalData_SerNr"));
			Assert.True(Field<RadButtonElement>(Window, "BE_Home_SelectionDelete").Enabled);

			// A group is not shown, but its clock can be set.
			Select("Roof");
			Assert.Equal("Roof", selection.Text);
			Assert.False(show.Enabled);
			Assert.Equal(Telerik.WinControls.ElementVisibility.Visible, Field<RadButtonElement>(Window, "BE_Home_Selection_SyncClock").Visibility);
		}
	}

	/// <summary>
	/// Finds top-level windows of the X display by their title and closes them as a window
	/// manager's close box does (WM_DELETE_WINDOW), through libX11, which Mono's Windows Forms uses
	/// too.
	/// </summary>
	internal static class X11Windows
	{
		private const string X11 = "libX11.so.6";

		[DllImport(X11)] private static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport(X11)] private static extern int XCloseDisplay(IntPtr display);
		[DllImport(X11)] private static extern IntPtr XDefaultRootWindow(IntPtr display);
		[DllImport(X11)] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
		[DllImport(X11)] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
		[DllImport(X11)] private static extern int XFree(IntPtr data);
		[DllImport(X11)] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
		[DllImport(X11)] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref ClientMessage message);
		[DllImport(X11)] private static extern int XFlush(IntPtr display);
		[DllImport(X11)] private static extern int XSync(IntPtr display, bool discard);
		[DllImport(X11)] private static extern IntPtr XSetErrorHandler(ErrorHandler handler);
		[DllImport(X11, EntryPoint = "XSetErrorHandler")] private static extern IntPtr RestoreErrorHandler(IntPtr handler);

		private delegate int ErrorHandler(IntPtr display, IntPtr error);

		/// <summary>
		/// A window of another program can vanish between finding it and asking about it; the
		/// error that follows is ignored (Xlib's default handler would end the process).
		/// </summary>
		private static readonly ErrorHandler IgnoreErrors = delegate { return 0; };

		private static T WithDisplay<T>(Func<IntPtr, T> action)
		{
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			Assert.True(display != IntPtr.Zero, "No X display.");
			IntPtr previous = XSetErrorHandler(IgnoreErrors);
			try
			{
				T result = action(display);
				XSync(display, false);
				return result;
			}
			finally
			{
				XCloseDisplay(display);
				RestoreErrorHandler(previous);
			}
		}

		/// <summary>XClientMessageEvent, padded to the size of an XEvent.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 192)]
		private struct ClientMessage
		{
			public int Type;
			public IntPtr Serial;
			public int SendEvent;
			public IntPtr Display;
			public IntPtr Window;
			public IntPtr MessageType;
			public int Format;
			public IntPtr Data0, Data1, Data2, Data3, Data4;
		}

		private const int ClientMessageType = 33;

		public static List<IntPtr> Find(string title)
		{
			return WithDisplay(display =>
			{
				List<IntPtr> found = new List<IntPtr>();
				Find(display, XDefaultRootWindow(display), title, found);
				return found;
			});
		}

		private static void Find(IntPtr display, IntPtr window, string title, List<IntPtr> found)
		{
			IntPtr name;
			if (XFetchName(display, window, out name) != 0 && name != IntPtr.Zero)
			{
				if (Marshal.PtrToStringAnsi(name) == title)
				{
					found.Add(window);
				}
				XFree(name);
			}
			IntPtr root, parent, children;
			int count;
			if (XQueryTree(display, window, out root, out parent, out children, out count) == 0)
			{
				return;
			}
			IntPtr[] list = new IntPtr[count];
			if (children != IntPtr.Zero)
			{
				Marshal.Copy(children, list, 0, count);
				XFree(children);
			}
			foreach (IntPtr child in list)
			{
				Find(display, child, title, found);
			}
		}

		public static void Close(IntPtr window)
		{
			WithDisplay(display =>
			{
				ClientMessage message = new ClientMessage
				{
					Type = ClientMessageType,
					SendEvent = 1,
					Display = display,
					Window = window,
					MessageType = XInternAtom(display, "WM_PROTOCOLS", false),
					Format = 32,
					Data0 = XInternAtom(display, "WM_DELETE_WINDOW", false)
				};
				return XSendEvent(display, window, false, IntPtr.Zero, ref message);
			});
		}
	}
}
