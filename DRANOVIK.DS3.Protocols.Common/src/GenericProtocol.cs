namespace DRANOVIK.DS3.Protocols.Common {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;
	using System.Xml;

	using DRANOVIK.DS3.Core.Common;
	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Interfaces;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;
	using DRANOVIK.DS3.Utilities.Resources;
	using DRANOVIK.DS3.Utilities.Xml;

	/// <summary>
	/// The protocol of the inverters that speak the frame protocol of <see cref="ProtocolCommand" />,
	/// and the base of the protocol of each inverter plug-in.
	/// <para>
	/// How each setting is read and written (its command, sub commands, size and command class) is
	/// taken from the definition file that BuildInverterFileName names for the suffix "Settings",
	/// embedded in the plug-in's assembly, and from the files its "parent" attributes name, down to
	/// CommonSettings.xml in this assembly.
	/// </para>
	/// <para>
	/// The plug-ins report the identifications they support. This class itself supports only a
	/// missing identification, so it is the protocol that ProtocolManager.FindGenericProtocol
	/// returns for searching a port that holds inverters of any kind.
	/// </para>
	/// </summary>
	public class GenericProtocol : BaseIdentifier, IProtocol {
		/// <summary>The definition file shared by all inverters of the frame protocol.</summary>
		public const string CommonSettingsFileName = "CommonSettings.xml";
		/// <summary>The suffix of the definition files of the settings.</summary>
		public const string SettingsSuffix = "Settings";
		/// <summary>The bus address every inverter accepts and none answers.</summary>
		public const int BroadcastAddress = 0xFF;

		private static readonly object commonLock = new object();
		private static InverterSettingCollection commonSettings;
		private static BaseIdentifierCollection<ISettingImplementation> commonImplementations;

		private readonly Dictionary<string, BaseIdentifierCollection<ISettingImplementation>> implementations
			= new Dictionary<string, BaseIdentifierCollection<ISettingImplementation>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The ID is the class name until a plug-in sets its own.</summary>
		public GenericProtocol() {
			this.ID = this.GetType().Name;
		}

		#region Common definitions

		/// <summary>The settings of CommonSettings.xml, which identify an inverter before its type is
		/// known.</summary>
		internal static InverterSettingCollection CommonSettings {
			get {
				LoadCommonDefinitions();
				return commonSettings;
			}
		}

		/// <summary>The implementations of the settings of CommonSettings.xml.</summary>
		internal static BaseIdentifierCollection<ISettingImplementation> CommonImplementations {
			get {
				LoadCommonDefinitions();
				return commonImplementations;
			}
		}

		private static void LoadCommonDefinitions() {
			lock(commonLock) {
				if(commonSettings == null) {
					InverterSettingCollection settings = new InverterSettingCollection();
					XmlDocument document = ResourceHelper.LoadXmlFile(typeof(GenericProtocol).Assembly, CommonSettingsFileName, true);
					if(document != null) {
						settings.DeserializeRoot(document.DocumentElement);
						settings.Deserialize(document.DocumentElement);
					}
					commonImplementations = ReadImplementations(new XmlElement[] { document != null ? document.DocumentElement : null });
					commonSettings = settings;
				}
			}
		}

		#endregion

		#region IProtocol Members

		/// <summary>Supports only a missing identification, i.e. a search for inverters of any kind;
		/// the plug-ins support their own.</summary>
		public virtual SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification identification) {
			return identification == null ? SupportIndication.Supported : SupportIndication.NotSupported;
		}

		public virtual IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration) {
			return new InverterFinder(port, this, configuration);
		}

		public virtual IInverterSelfTester CreateTester(IInverter inverter) {
			return new InverterSelfTester(inverter) {
				Address = inverter.Identification.Address
			};
		}

		/// <summary>
		/// Creates a downloader of the kind GetInfo names as DownloaderType, for the inverter;
		/// a multi controller downloader when GetInfo names none.
		/// </summary>
		public virtual IFirmwareDownloader CreateFirmwareUpdater(IInverter inverter, IPort port, ConfigurationValueCollection configuration) {
			foreach(IInverterInfo info in this.GetInfo()) {
				if(info.DownloaderType != null) {
					return (IFirmwareDownloader)Activator.CreateInstance(info.DownloaderType.GetType(), inverter, port, this, configuration);
				}
			}
			return new MultiControllerFirmwareDownloader(inverter, port, this, configuration);
		}

		public virtual IInverterInstaller CreateInverterInstaller(IInverter invertre) {
			return new InverterInstaller(invertre);
		}

		public virtual IErrorLogReader CreateErrorLogReader(IInverter inverter) {
			return new ErrorLogReader(inverter);
		}

		/// <summary>
		/// Opens the connection and echoes the inverter: Connected when it answers, Failure when
		/// not. A connection that cannot be opened leaves the status Failure and throws.
		/// </summary>
		public virtual void Connect(IInverter inverter, IConnection connection) {
			inverter.SetStatus(InverterStatus.Connecting);
			try {
				connection.Open();
			} catch(Exception) {
				inverter.SetStatus(InverterStatus.Failure);
				throw;
			}

			ICommand echo = this.CreateEchoCommand(inverter);
			bool answered = echo != null && connection.ExecuteCommand(echo);
			inverter.SetStatus(answered ? InverterStatus.Connected : InverterStatus.Failure);
		}

		public virtual void Disconnect(IInverter inverter, IConnection connection) {
			connection.Close();
			inverter.SetStatus(InverterStatus.Disconnected);
		}

		/// <summary>Reads the inverter type setting; true when the inverter answers.</summary>
		public virtual bool Echo(IInverter inverter) {
			ICommand echo = this.CreateEchoCommand(inverter);
			return echo != null && inverter.ExecuteCommand(echo);
		}

		/// <summary>Reads one setting and hands its value to the inverter. A setting without an
		/// implementation, or without an answer, leaves the inverter's value as it was.</summary>
		public virtual void LoadSetting(IInverter inverter, InverterSetting setting) {
			ISettingCommand command = this.CreateSettingReadCommand(inverter, setting) as ISettingCommand;
			if(command != null && inverter.ExecuteCommand(command)) {
				inverter.SetSetting(new InverterSettingValue(setting, command.GetValue()));
			}
		}

		public virtual void LoadSettings(IInverter inverter, InverterSettingCollection settings) {
			this.LoadSettings(inverter, settings, false);
		}

		/// <summary>Reads the readable settings one after the other, on a pool thread when async is
		/// true. A setting that fails is logged and the others are still read.</summary>
		public virtual void LoadSettings(IInverter inverter, InverterSettingCollection settings, bool async) {
			if(async) {
				ThreadPool.QueueUserWorkItem(state => this.LoadSettingsInternal(inverter, settings));
			} else {
				this.LoadSettingsInternal(inverter, settings);
			}
		}

		/// <summary>Writes one setting value. When the inverter accepts it, the value is no longer
		/// marked as updated and the inverter takes the value of the reply, e.g. the echo of the
		/// written value or a rejection.</summary>
		public virtual void StoreSetting(IInverter inverter, InverterSettingValue value) {
			ISettingCommand command = this.CreateSettingWriteCommand(inverter, value) as ISettingCommand;
			if(command != null && command.Setting.IsWritable && inverter.ExecuteCommand(command)) {
				value.IsUpdated = false;
				inverter.SetSetting(new InverterSettingValue(command.Setting, command.GetValue()));
			}
		}

		/// <summary>Writes the values in order, the request to store into EEPROM
		/// (Setup_UpdateEEPROM) last, so that it stores the others.</summary>
		public virtual void StoreSettings(IInverter inverter, InverterSettingValueCollection values) {
			InverterSettingValue updateEepRom = null;
			foreach(InverterSettingValue value in values) {
				if(value.Setting.IsIDEqual(DRANOVIK.DS3.Constants.CommonSettings.UpdateEepRom)) {
					updateEepRom = value;
				} else {
					this.StoreSetting(inverter, value);
				}
			}
			if(updateEepRom != null) {
				this.StoreSetting(inverter, updateEepRom);
			}
		}

		public virtual ICommand CreateSettingReadCommand(IInverter inverter, InverterSetting setting) {
			ISettingImplementation implementation = this.FindSettingImplementation(inverter, setting.ID);
			if(implementation == null) {
				return null;
			}
			return this.PrepareCommand(implementation.CreateReadCommand(), inverter, setting);
		}

		public virtual ICommand CreateSettingWriteCommand(IInverter inverter, InverterSettingValue value) {
			return this.CreateSettingWriteCommand(inverter, value.Setting, value.Value);
		}

		public virtual ICommand CreateSettingWriteCommand(IInverter inverter, InverterSetting setting, InverterSettingValue value) {
			return this.CreateSettingWriteCommand(inverter, setting, value != null ? value.Value : null);
		}

		/// <summary>Creates the write command of a setting holding the value. A setting without a
		/// data type, as built by some dialogs from an ID alone, is replaced by the supported setting
		/// of that ID.</summary>
		public virtual ICommand CreateSettingWriteCommand(IInverter inverter, InverterSetting setting, object value) {
			ISettingImplementation implementation = this.FindSettingImplementation(inverter, setting.ID);
			if(implementation == null) {
				return null;
			}
			if(setting.DataType == null && inverter.Type != null) {
				setting = inverter.Type.FindSupportedSetting(inverter, setting.ID) ?? setting;
			}

			ISettingCommand command = this.PrepareCommand(implementation.CreateWriteCommand(), inverter, setting);
			command.SetValue(value);

			return command;
		}

		/// <summary>
		/// Writes a value to every inverter on the port at once, at the broadcast address. Only
		/// the settings of CommonSettings.xml can be broadcast; no inverter answers.
		/// </summary>
		public virtual void SendBroadcast(IPort port, string id, object value) {
			InverterSetting setting = CommonSettings.FindByID(id);
			ISettingImplementation implementation = CommonImplementations.FindByID(id);
			if(setting == null || implementation == null) {
				throw new ProtocolException(string.Format("The setting '{0}' cannot be broadcast.", id));
			}

			ISettingCommand setCommand = implementation.CreateWriteCommand();
			setCommand.Setting = setting;
			setCommand.Protocol = this;
			setCommand.SetValue(value);

			BroadcastCommand command = new BroadcastCommand(setCommand) {
				AddressID = BroadcastAddress,
				CommandID = setCommand.CommandID,
				SubCommandID = setCommand.SubCommandID,
				Protocol = this
			};

			IConnection connection = port.GetConnection();
			connection.Open();
			try {
				connection.ExecuteCommand(command);
			} finally {
				connection.Close();
			}
		}

		/// <summary>Finds the implementation of a setting in the definition files of the inverter, or
		/// in CommonSettings.xml when no inverter is given.</summary>
		public virtual ISettingImplementation FindSettingImplementation(IInverter inverter, string id) {
			return this.GetImplementations(inverter).FindByID(id);
		}

		/// <summary>Describes no inverters; the plug-ins describe theirs.</summary>
		public virtual InverterInfoCollection GetInfo() {
			return new InverterInfoCollection();
		}

		#endregion

		#region Definition files

		/// <summary>Names the definition file of an inverter for a suffix; "Settings" gives
		/// "Settings.xml". The plug-ins choose by variant and firmware revision.</summary>
		protected virtual string BuildInverterFileName(IInverter inverter, string suffix) {
			return string.Format("{0}.xml", suffix);
		}

		/// <summary>The implementations of the settings of an inverter, read once per file name.</summary>
		protected BaseIdentifierCollection<ISettingImplementation> GetImplementations(IInverter inverter) {
			if(inverter == null) {
				return CommonImplementations;
			}

			string fileName = this.BuildInverterFileName(inverter, SettingsSuffix);
			lock(this.implementations) {
				BaseIdentifierCollection<ISettingImplementation> result;
				if(!this.implementations.TryGetValue(fileName, out result)) {
					result = ReadImplementations(this.LoadDefinitionChain(fileName));
					this.implementations[fileName] = result;
				}
				return result;
			}
		}

		/// <summary>
		/// Loads a definition file and the files its "parent" attributes name, and returns their
		/// root elements, the last parent first. Each file is looked for in the plug-in's assembly,
		/// then in this one. A missing file ends the chain.
		/// </summary>
		protected virtual List<XmlElement> LoadDefinitionChain(string fileName) {
			List<XmlElement> chain = new List<XmlElement>();
			HashSet<string> loaded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			while(!string.IsNullOrEmpty(fileName) && loaded.Add(fileName)) {
				XmlDocument document = ResourceHelper.LoadXmlFile(this.GetType().Assembly, fileName, true)
					?? ResourceHelper.LoadXmlFile(typeof(GenericProtocol).Assembly, fileName, true);
				if(document == null) {
					break;
				}
				chain.Insert(0, document.DocumentElement);
				fileName = XmlAttributeHelper.GetString(document.DocumentElement, "parent");
			}
			return chain;
		}

		/// <summary>Reads the implementation of each setting element that names a command; a later file
		/// replaces the implementation of the same ID.</summary>
		private static BaseIdentifierCollection<ISettingImplementation> ReadImplementations(IEnumerable<XmlElement> roots) {
			BaseIdentifierCollection<ISettingImplementation> result = new BaseIdentifierCollection<ISettingImplementation>();
			foreach(XmlElement root in roots) {
				if(root == null) {
					continue;
				}
				foreach(XmlNode node in root.ChildNodes) {
					SettingImplementation implementation = new SettingImplementation();
					if(node.NodeType == XmlNodeType.Element && implementation.Deserialize(node)) {
						result.RemoveByID(implementation.ID);
						result.Add(implementation);
					}
				}
			}
			return result;
		}

		#endregion

		#region Helpers

		private ISettingCommand PrepareCommand(ISettingCommand command, IInverter inverter, InverterSetting setting) {
			command.Inverter = inverter;
			command.AddressID = inverter.Identification.Address;
			command.Protocol = this;
			command.Setting = setting;
			return command;
		}

		/// <summary>The read command of the inverter type setting, which every inverter of the frame
		/// protocol answers; null when the inverter's definitions lack it.</summary>
		private ICommand CreateEchoCommand(IInverter inverter) {
			InverterSetting setting = CommonSettings.FindByID(DRANOVIK.DS3.Constants.CommonSettings.InverterType);
			return setting != null ? this.CreateSettingReadCommand(inverter, setting) : null;
		}

		private void LoadSettingsInternal(IInverter inverter, InverterSettingCollection settings) {
			foreach(InverterSetting setting in settings) {
				if(!setting.IsReadable) {
					continue;
				}
				try {
					this.LoadSetting(inverter, setting);
				} catch(Exception exception) {
					inverter.Log.LogException(exception);
				}
			}
		}

		/// <summary>Sends the data of a write command to the broadcast address and waits for no
		/// reply.</summary>
		private class BroadcastCommand : ProtocolCommand, INoResponseCommand {
			private readonly ISettingCommand setCommand;

			public BroadcastCommand(ISettingCommand setCommand) {
				this.setCommand = setCommand;
			}

			protected override bool IsCommandWritable() {
				return true;
			}

			public override byte[] SerializeCommandData() {
				return this.setCommand.SerializeCommandData();
			}

			/// <summary>Nothing is read; INoResponseCommand lets the connection count this as done.</summary>
			protected override bool ReadFromStreamInternal(Stream stream) {
				return true;
			}
		}

		#endregion
	}
}
