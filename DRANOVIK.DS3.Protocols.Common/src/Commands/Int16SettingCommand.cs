namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using System;

	using DRANOVIK.DS3.Core.Inverters;

	/// <summary>Represents a setting command returning/writing a 16 bit integer value.</summary>
	internal class Int16SettingCommand : SettingCommand<Int16> {
		/// <summary>Initializes a new instance of  <see cref="Int16SettingCommand" />.</summary>
		public Int16SettingCommand() : base() {
		}

		/// <summary>Initializes a new instance of  <see cref="Int16SettingCommand" />.</summary>
		public Int16SettingCommand(IInverter inverter, InverterSetting setting) : base(inverter, setting) {
		}

		#region ProtocolCommand Members

		/// <summary>Serializes a 16 bit value.</summary>
		/// <returns>A byte array containing the 16 bit value.</returns>
		protected override byte[] SerializeCommandDataInternal() {
			var bytes = new byte[2];

			// Big-endian: high byte first.
			bytes[0] = (byte)(Value >> 8);
			bytes[1] = (byte)(Value & 0xFF);

			return bytes;
		}

		/// <summary>Deserializes a byte array into a 16 bit value.</summary>
		/// <param name="bytes">A byte array containing a 16 bit value.</param>
		protected override void DeserializeCommandDataInternal(byte[] bytes) {
			// The sum can exceed short.MaxValue, and the unchecked cast wraps it to a negative
			// value. For example, 0xFF 0xFE gives -2.
			Value = (short)((bytes[0] * 256) + bytes[1]);
		}
		#endregion ProtocolCommand Members
	}
}
