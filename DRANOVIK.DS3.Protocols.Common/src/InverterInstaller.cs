namespace DRANOVIK.DS3.Protocols.Common {
	using System;

	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;
	using DRANOVIK.DS3.Core.Interfaces;

	/// <summary>
	/// Handles the key negotiation at the start of the firmware update process (protocols A21, A22 and A31).
	/// </summary>
	public class InverterInstaller : IInverterInstaller, ILoggable {
		private Log log;
		#region Internal fields

		/// <summary>Inverter.</summary>
		protected IInverter Inverter;
		/// <summary>Port.</summary>
		protected IPort Port;
		/// <summary>Protocol.</summary>
		protected IProtocol Protocol;
		/// <summary>Connection.</summary>
		protected IConnection Connection;

		#endregion Internal fields

		#region IInverterInstaller implementation

		private string key;
		private InstallationMode mode;
		private byte countryId;

		/// <summary>Gets the <see cref="Log" /> in use for this instance.</summary>
		public Log Log {
			get {
				if (log == null) {
					log = new Log(this);
				}

				return log;
			}
		}

		/// <summary>Initializes a new instance of <see cref="InverterInstaller" />.</summary>
		public InverterInstaller(IInverter inverter) {
			Inverter = inverter;
			Port = inverter.Port;
			Protocol = inverter.Protocol;
			// A single connection is taken when the object is constructed and kept until Close is
			// called.
			Connection = inverter.Port.GetConnection();
		}

		/// <summary>Closes the connection to the inverter.</summary>
		public void Close() {
			Connection.Close();
		}

		/// <summary>Gets a security key that is sent to the manufacturing center.</summary>
		public string Key {
			get {
				// The value is reloaded from the inverter on every read instead of being cached.
				Inverter.LoadSettings(true, false, "SetupCountry_Key");
				key = (string)Inverter.GetSettingValueValue("SetupCountry_Key");

				return key;
			}
		}

		/// <summary>Sets the encripted PIN that is returned from the manufacturing center.</summary>
		public string Pin {
			set {
				Inverter.UpdateSetting("SetupCountry_Pin", value, true);

				// Check if pin was accepted
				// "\0" is an empty byte string and indicates invalid pin
				if ((string)Inverter.GetSettingValueValue("SetupCountry_Pin") == "\0") {
					OnWrongPin();
				}
			}
		}

		/// <summary>Occurs when the pin is wrong.</summary>
		public event EventHandler WrongPin;

		private void OnWrongPin() {
			// The handler is copied so that a concurrent unsubscribe cannot make it null between
			// the check and the call.
			var handler = WrongPin;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>Sets or gets the installation mode of the inverter.</summary>
		public InstallationMode Mode {
			get {
				// Check string id of the current selected option
				Inverter.LoadSettings(true, false, "SetupCountry_Mode");
				var modeString = Inverter.GetSettingValueId("SetupCountry_Mode");

				if (modeString == null) {
					// id not found => standard;
					mode = InstallationMode.standard;
				} else {
					// Convert id to enum
					mode = (InstallationMode)Enum.Parse(typeof(InstallationMode), modeString, true);
				}

				return mode;
			}
			set {
				mode = value;

				// set option according to value of enum
				byte optionByte = byte.Parse(
					Inverter.GetSettingValueSetting("SetupCountry_Mode").Setting.Options.FindByID(value.ToString().ToLower()).Value);

				Inverter.UpdateSetting("SetupCountry_Mode", optionByte, true);
			}
		}

		/// <summary>Sets and gets the country ID. Currently only protocol A30 makes use of this field.</summary>
		public byte CountryId {
			get {
				Inverter.LoadSettings(true, false, "SetupCountry_Country");
				countryId = Inverter.GetSettingValueValue<byte>("SetupCountry_Country");

				return countryId;
			}

			set {
				countryId = value;
				Inverter.UpdateSetting("SetupCountry_Country", value, true);
			}
		}

		/// <summary>Gets the installation mode of the inverter.</summary>
		/// <returns>The current <see cref="InstallationMode" />.</returns>
		public InstallationMode GetMode() {
			return Mode;
		}
		#endregion IInverterInstaller implementation
	}
}
