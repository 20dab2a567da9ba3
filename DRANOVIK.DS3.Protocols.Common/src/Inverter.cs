namespace DRANOVIK.DS3.Protocols.Common {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Threading;

	using DRANOVIK.DS3.Core.Common;
	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Interfaces;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;

	/// <summary>
	/// One inverter on a port. It keeps the values of its settings as last read from or written
	/// to the device, and talks to the device through its protocol over the connection of its
	/// port, which stays open from Connect to Disconnect.
	/// <para>
	/// Values changed by UpdateSetting are marked as updated until StoreSettings writes them.
	/// Written values count as unstored changes (HasUnstoredChanges) until the inverter is asked to
	/// store them into its EEPROM (Setup_UpdateEEPROM) or ResetUnstoredChanges is called;
	/// until then UndoSettings brings back the values they replaced.
	/// </para>
	/// </summary>
	public class Inverter : IInverter {
		/// <summary>How long WaitEcho() waits for an answer.</summary>
		public static readonly TimeSpan DefaultEchoTimeout = TimeSpan.FromSeconds(30);

		private readonly object syncRoot = new object();
		private readonly InverterSettingValueDictionary values = new InverterSettingValueDictionary();
		/// <summary>The values the unstored changes replaced, by setting ID.</summary>
		private readonly Dictionary<string, InverterSettingValue> undoValues = new Dictionary<string, InverterSettingValue>();
		private IConnection connection;
		private Log log;

		public Inverter() {
			this.Status = InverterStatus.Disconnected;
		}

		#region Events

		public event EventHandler<InverterStatusChangedEventArgs> StatusChanged;
		public event EventHandler<InverterSettingChangedEventArgs> SettingChanged;

		protected virtual void OnStatusChanged(InverterStatusChangedEventArgs e) {
			var handler = this.StatusChanged;
			if(handler != null) {
				handler(this, e);
			}
		}

		protected virtual void OnSettingChanged(InverterSettingChangedEventArgs e) {
			var handler = this.SettingChanged;
			if(handler != null) {
				handler(this, e);
			}
		}

		#endregion

		#region Initialization

		public virtual void Initialize(InverterIdentification identification, IInverterType type) {
			this.Identification = identification;
			this.Type = type;
		}

		public virtual void Initialize(IInverter parent) {
			this.Parent = parent;
		}

		public virtual void Initialize(IPort port) {
			this.Port = port;
		}

		public virtual void Initialize(IProtocol protocol) {
			this.Protocol = protocol;
		}

		public virtual void Initialize(ConfigurationValueCollection configuration) {
			this.Configuration = configuration;
		}

		#endregion

		#region Properties

		public InverterIdentification Identification { get; set; }
		public IInverterType Type { get; protected set; }
		public IInverter Parent { get; protected set; }
		public IPort Port { get; protected set; }
		public IProtocol Protocol { get; protected set; }
		public ConfigurationValueCollection Configuration { get; set; }
		public InverterStatus Status { get; protected set; }
		public virtual bool HasUnstoredChanges { get; protected set; }

		public Log Log {
			get {
				if(this.log == null) {
					this.log = new Log(this);
				}
				return this.log;
			}
		}

		#endregion

		#region Connection

		/// <summary>Raises StatusChanged when the status differs from the current one.</summary>
		public virtual void SetStatus(InverterStatus status) {
			if(this.Status != status) {
				this.Status = status;
				this.OnStatusChanged(new InverterStatusChangedEventArgs());
			}
		}

		/// <summary>
		/// Opens the connection of the port through the protocol, which echoes the inverter and
		/// sets the status. When the connection is open already, only the echo is repeated.
		/// </summary>
		public virtual void Connect() {
			if(this.Port == null || this.Protocol == null) {
				throw new CoreException(string.Format("Inverter {0} has no port or protocol to connect with.", this.Identification));
			}

			if(this.connection == null) {
				IConnection newConnection = this.Port.GetConnection();
				this.Protocol.Connect(this, newConnection);
				this.connection = newConnection;
			} else if(this.Status != InverterStatus.Connected) {
				this.SetStatus(this.Protocol.Echo(this) ? InverterStatus.Connected : InverterStatus.Failure);
			}
		}

		public virtual void Disconnect() {
			IConnection openConnection = this.connection;
			this.connection = null;
			if(openConnection != null) {
				this.Protocol.Disconnect(this, openConnection);
			}
			this.SetStatus(InverterStatus.Disconnected);
		}

		public virtual bool Echo() {
			return this.Protocol != null && this.Protocol.Echo(this);
		}

		public virtual void WaitEcho() {
			this.WaitEcho(DefaultEchoTimeout);
		}

		public virtual void WaitEcho(double milliseconds) {
			this.WaitEcho(TimeSpan.FromMilliseconds(milliseconds));
		}

		/// <summary>Echoes the inverter until it answers or the time is up, e.g. while it restarts.</summary>
		public virtual void WaitEcho(TimeSpan timeSpan) {
			DateTime limit = DateTime.Now + timeSpan;
			while(!this.Echo() && DateTime.Now < limit) {
				Thread.Sleep(100);
			}
		}

		/// <summary>Runs a command on the open connection; without one, the connection is opened for
		/// this command only. A command without inverter is given this one.</summary>
		public virtual bool ExecuteCommand(ICommand command) {
			if(command.Inverter == null) {
				command.Inverter = this;
			}

			IConnection openConnection = this.connection;
			if(openConnection != null) {
				return openConnection.ExecuteCommand(command);
			}

			IConnection temporary = this.Port.GetConnection();
			temporary.Open();
			try {
				return temporary.ExecuteCommand(command);
			} finally {
				temporary.Close();
			}
		}

		#endregion

		#region Setting values

		public virtual object GetSettingValueValue(string id) {
			InverterSettingValue value = this.GetSettingValueSetting(id);
			return value != null ? value.Value : null;
		}

		public virtual T GetSettingValueValue<T>(string id) {
			return this.GetSettingValueValue<T>(id, default(T));
		}

		/// <summary>Converts the value to T; defaultValue when there is no value.</summary>
		public virtual T GetSettingValueValue<T>(string id, T defaultValue) {
			object value = this.GetSettingValueValue(id);
			if(value == null) {
				return defaultValue;
			}
			if(value is T) {
				return (T)value;
			}
			if(value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T))) {
				return (T)System.Convert.ChangeType(value, typeof(T));
			}
			return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(value);
		}

		public virtual InverterSettingValue GetSettingValueSetting(string id) {
			lock(this.syncRoot) {
				return this.values.FindBySettingID(id);
			}
		}

		/// <summary>Gets the ID of the option of the setting that equals its current value; null when
		/// there is no value or no such option.</summary>
		public virtual string GetSettingValueId(string settingID) {
			InverterSettingValue value = this.GetSettingValueSetting(settingID);
			if(value == null) {
				return null;
			}
			InverterSettingOption option = value.Setting.Options.FindByValue(value.Value);
			return option != null ? option.ID : null;
		}

		public virtual void UpdateSetting(string id, object value) {
			this.UpdateSetting(id, value, false);
		}

		/// <summary>
		/// Changes the value of a supported setting and marks it as updated; with store, the
		/// updated values are written at once. Throws for a setting the inverter type lacks.
		/// </summary>
		public virtual void UpdateSetting(string id, object value, bool store) {
			InverterSetting setting = this.Type != null ? this.Type.FindSupportedSetting(this, id) : null;
			if(setting == null) {
				throw new CoreException(string.Format("Inverter {0} does not support the setting '{1}'.", this.Identification, id));
			}

			InverterSettingValue settingValue = new InverterSettingValue(setting, value) { IsUpdated = true };
			lock(this.syncRoot) {
				InverterSettingValue previous = this.values.FindBySettingID(id);
				if(previous != null && !this.undoValues.ContainsKey(id)) {
					this.undoValues[id] = new InverterSettingValue(setting, previous.Value);
				}
				this.values[id] = settingValue;
			}
			this.OnSettingChanged(new InverterSettingChangedEventArgs(setting, value, !store));

			if(store) {
				this.StoreSettings(true);
			}
		}

		public virtual void SetSetting(InverterSettingValue settingValue) {
			this.SetSetting(settingValue, false);
		}

		/// <summary>Takes a value as it is, e.g. as read from the device; with setChanged it is also
		/// marked as updated.</summary>
		public virtual void SetSetting(InverterSettingValue settingValue, bool setChanged) {
			if(setChanged) {
				settingValue.IsUpdated = true;
			}
			lock(this.syncRoot) {
				this.values[settingValue.Setting.ID] = settingValue;
			}
			this.OnSettingChanged(new InverterSettingChangedEventArgs(settingValue.Setting, settingValue.Value, setChanged));
		}

		#endregion

		#region Loading and storing

		public virtual void LoadSettings() {
			this.LoadSettings(false, false);
		}

		public virtual void LoadSettings(bool enforce) {
			this.LoadSettings(enforce, false);
		}

		/// <summary>Loads every supported setting; without enforce only those that have no value yet.</summary>
		public virtual void LoadSettings(bool enforce, bool async) {
			this.LoadSettings(this.Type.GetSupportedSettings(this), enforce, async);
		}

		public virtual void LoadSettings(params string[] ids) {
			this.LoadSettings(false, false, ids);
		}

		public virtual void LoadSettings(bool enforce, params string[] ids) {
			this.LoadSettings(enforce, false, ids);
		}

		/// <summary>Loads the supported settings of the IDs; unknown IDs are left out.</summary>
		public virtual void LoadSettings(bool enforce, bool async, params string[] ids) {
			InverterSettingCollection settings = new InverterSettingCollection();
			foreach(string id in ids) {
				InverterSetting setting = this.Type.FindSupportedSetting(this, id);
				if(setting != null) {
					settings.Add(setting);
				}
			}
			this.LoadSettings(settings, enforce, async);
		}

		/// <summary>Stores the values marked as updated.</summary>
		public virtual void StoreSettings() {
			this.StoreSettings(true);
		}

		/// <summary>
		/// Writes the values marked as updated, or with updatedOnly false every value held. Writing
		/// a change marks unstored changes; writing Setup_UpdateEEPROM stores them, which clears the
		/// mark and what UndoSettings would bring back.
		/// </summary>
		public virtual void StoreSettings(bool updatedOnly) {
			InverterSettingValueCollection toStore;
			lock(this.syncRoot) {
				toStore = updatedOnly ? this.values.GetUpdated() : this.values.GetAll();
			}
			if(toStore.Count == 0) {
				return;
			}

			this.Protocol.StoreSettings(this, toStore);

			bool changed = false;
			bool storedIntoEepRom = false;
			foreach(InverterSettingValue value in toStore) {
				if(!value.IsUpdated) {
					if(value.Setting.IsIDEqual(DRANOVIK.DS3.Constants.CommonSettings.UpdateEepRom)) {
						storedIntoEepRom = true;
					} else {
						changed = true;
					}
				}
			}
			// The protocol writes the EEPROM request last, so it stores the other changes too.
			if(storedIntoEepRom) {
				this.ResetUnstoredChanges();
			} else if(changed) {
				this.HasUnstoredChanges = true;
			}
		}

		/// <summary>Brings back the values the unstored changes replaced, marked as updated, so that
		/// StoreSettings writes them again.</summary>
		public virtual void UndoSettings() {
			List<InverterSettingValue> restored;
			lock(this.syncRoot) {
				restored = new List<InverterSettingValue>(this.undoValues.Values);
				this.undoValues.Clear();
			}
			foreach(InverterSettingValue value in restored) {
				this.SetSetting(value, true);
			}
		}

		public virtual void ResetUnstoredChanges() {
			lock(this.syncRoot) {
				this.undoValues.Clear();
			}
			this.HasUnstoredChanges = false;
		}

		/// <summary>Reads the settings through the protocol; without enforce only those without a value.</summary>
		protected virtual void LoadSettings(InverterSettingCollection settings, bool enforce, bool async) {
			InverterSettingCollection toLoad = new InverterSettingCollection();
			foreach(InverterSetting setting in settings) {
				if(enforce || this.GetSettingValueSetting(setting.ID) == null) {
					toLoad.Add(setting);
				}
			}
			if(toLoad.Count > 0) {
				this.Protocol.LoadSettings(this, toLoad, async);
			}
		}

		#endregion

		public override string ToString() {
			return this.Identification != null ? this.Identification.ToString() : base.ToString();
		}
	}
}
