namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using DRANOVIK.DS3.Core.Diagnostics;

	/// <summary>Represents a command for sending and receiving <see cref="ErrorLogLine">ErrorLogLines</see> from an inverter.</summary>
	public class ErrorLogLineCommand : ProtocolCommand {
		private ErrorLogLine value;

		/// <summary>Gets or sets the value of the command (instance of <see cref="ErrorLogLine">ErrorLogLine</see>).</summary>
		public ErrorLogLine Value {
			get {
				if (value == null) {
					value = new ErrorLogLine();
				}

				return value;
			}
			set {
				this.value = value;
			}
		}

		#region ProtocolCommand Members

		/// <summary>Serializes a command for sending the inverter.</summary>
		/// <returns>A byte array containing the serialized command.</returns>
		public override byte[] SerializeCommandData() {
			// The line index is sent big-endian, high byte first.
			var bytes = new byte[2];
			bytes[0] = (byte)(Value.LineIndex >> 8);
			bytes[1] = (byte)(Value.LineIndex & 0xFF);

			return bytes;
		}

		/// <summary>Deserializes a byte array into an <see cref="ErrorLogLine">ErrorLogLine</see> instance.</summary>
		/// <param name="bytes">A byte array containing a serialized ErrorLogLine.</param>
		public override void DeserializeCommandData(byte[] bytes) {
			// Layout: bytes 0-1 are the index. Bytes 2-5 pack day(5), month(4), year(6, offset
			// from 2000), hour(5), minute(6) and second(6) bits. Bytes 6 and 7 are category and
			// details.
			Value.LineIndex = (ushort)((bytes[0] * 256) + bytes[1]);

			var years = (byte)((bytes[3] & 126) >> 1);
			var months = (byte)(((bytes[2] & 0x07) << 1) + (bytes[3] >> 7));
			var days = (byte)((bytes[2] & 0xf8) >> 3);
			var hours = (byte)(((bytes[3] & 1) << 4) + ((bytes[4] & 0xf0) >> 4));
			var minutes = (byte)(((bytes[4] & 0x0f) << 2) + ((bytes[5] & 0xc0) >> 6));
			var seconds = (byte)(bytes[5] & 0x3f);

			// A zero day, month or year is changed to 1 so DateTime does not throw on an empty
			// entry. Out-of-range hours or minutes still throw.
			years = years == 0 ? (byte)1 : years;
			months = months == 0 ? (byte)1 : months;
			days = days == 0 ? (byte)1 : days;

			Value.Timestamp = new System.DateTime(years + 2000, months, days, hours, minutes, seconds);
			Value.Category = bytes[6];
			Value.Details = bytes[7];
		}
		#endregion ProtocolCommand Members
	}
}
