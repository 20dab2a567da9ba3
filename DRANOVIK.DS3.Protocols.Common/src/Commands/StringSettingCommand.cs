namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using System;
	using System.Text;

	using DRANOVIK.DS3.Core.Inverters;

	/// <summary>Represents a setting command returning/writing an ASCII text, such as a serial number.</summary>
	public class StringSettingCommand : SettingCommand<String> {
		/// <summary>Initializes a new instance of  <see cref="StringSettingCommand" />.</summary>
		public StringSettingCommand() : base() {
		}

		/// <summary>Initializes a new instance of  <see cref="StringSettingCommand" />.</summary>
		public StringSettingCommand(IInverter inverter, InverterSetting setting) : base(inverter, setting) {
		}

		#region ProtocolCommand Members

		/// <summary>Serializes the text as ASCII, padded with zero bytes or cut to the command size of the
		/// implementation. Without an implementation size the text is sent as it is.</summary>
		/// <returns>A byte array containing the text.</returns>
		protected override byte[] SerializeCommandDataInternal() {
			byte[] text = Encoding.ASCII.GetBytes(Value);
			int size = Implementation != null && Implementation.CommandSize > 0 ? Implementation.CommandSize : text.Length;
			var bytes = new byte[size];

			Array.Copy(text, bytes, Math.Min(size, text.Length));

			return bytes;
		}

		/// <summary>Deserializes ASCII bytes into a text. Trailing zero bytes are cut off, except that a
		/// reply of zero bytes only stays "\0", which some inverters send to reject a value.</summary>
		/// <param name="bytes">A byte array containing ASCII text.</param>
		protected override void DeserializeCommandDataInternal(byte[] bytes) {
			string text = Encoding.ASCII.GetString(bytes);
			string trimmed = text.TrimEnd('\0');

			Value = trimmed.Length > 0 ? trimmed : "\0";
		}
		#endregion ProtocolCommand Members
	}
}
