namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using System;

	using DRANOVIK.DS3.Core.Inverters;

	/// <summary>Represents a setting command returning/writing an 8 bit value.</summary>
	public class ByteSettingCommand : SettingCommand<Byte> {
		/// <summary>Initializes a new instance of  <see cref="ByteSettingCommand" />.</summary>
		public ByteSettingCommand() : base() {
		}

		/// <summary>Initializes a new instance of  <see cref="ByteSettingCommand" />.</summary>
		public ByteSettingCommand(IInverter inverter, InverterSetting setting) : base(inverter, setting) {
		}

		#region ProtocolCommand Members

		/// <summary>Serializes an 8 bit value.</summary>
		/// <returns>A byte array containing the single byte.</returns>
		protected override byte[] SerializeCommandDataInternal() {
			return new byte[] { Value };
		}

		/// <summary>Deserializes a byte array into an 8 bit value.</summary>
		/// <param name="bytes">A byte array whose first byte is the value; further bytes are ignored.</param>
		protected override void DeserializeCommandDataInternal(byte[] bytes) {
			Value = bytes[0];
		}
		#endregion ProtocolCommand Members
	}
}
