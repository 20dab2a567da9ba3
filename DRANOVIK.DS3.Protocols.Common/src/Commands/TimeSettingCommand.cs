namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using System;

	using DRANOVIK.DS3.Core.Common;
	using DRANOVIK.DS3.Core.Inverters;

	/// <summary>Represents a setting command returning/writing a DateTime value.</summary>
	public class TimeSettingCommand : SettingCommand<DateTime> {
		/// <summary>Initializes a new instance of  <see cref="TimeSettingCommand" />.</summary>
		public TimeSettingCommand() : base() {
		}

		/// <summary>Initializes a new instance of  <see cref="TimeSettingCommand" />.</summary>
		public TimeSettingCommand(IInverter inverter, InverterSetting setting) : base(inverter, setting) {
		}

		#region ProtocolCommand Members
		/// <summary>Serializes a DateTime.</summary>
		/// <returns>A byte array containing a serialized DateTime.</returns>
		protected override byte[] SerializeCommandDataInternal() {
			// Only hour, minute and second are sent, one byte each. The date part of Value is
			// dropped.
			var bytes = new byte[3];

			bytes[0] = (byte)Value.Hour;
			bytes[1] = (byte)Value.Minute;
			bytes[2] = (byte)Value.Second;

			return bytes;
		}

		/// <summary>Deserializes a byte array into a DateTime value.</summary>
		/// <param name="bytes">A byte array containing a serialized instance of DateTime.</param>
		protected override void DeserializeCommandDataInternal(byte[] bytes) {
			// Only the time of day is transferred; the date part is fixed to 1 January 2020
			if (bytes.Length == 3) {
				// A reply of any other length leaves Value unchanged.
				Value = new DateTime(2020, 1, 1, bytes[0], bytes[1], bytes[2]);
			}
		}

		#endregion ProtocolCommand Members
	}
}
