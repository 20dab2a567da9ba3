namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using System;

	using DRANOVIK.DS3.Core.Inverters;

	/// <summary>Represents a setting command returning/writing the date part of a DateTime value.</summary>
	public class DateSettingCommand : SettingCommand<DateTime> {
		/// <summary>Initializes a new instance of  <see cref="DateSettingCommand" />.</summary>
		public DateSettingCommand() : base() {
		}

		/// <summary>Initializes a new instance of  <see cref="DateSettingCommand" />.</summary>
		public DateSettingCommand(IInverter inverter, InverterSetting setting) : base(inverter, setting) {
		}

		#region ProtocolCommand Members
		/// <summary>Serializes a date as day, month and year since 2000, one byte each. The time part of
		/// Value is dropped.</summary>
		/// <returns>A byte array containing a serialized date.</returns>
		protected override byte[] SerializeCommandDataInternal() {
			var bytes = new byte[3];

			bytes[0] = (byte)Value.Day;
			bytes[1] = (byte)Value.Month;
			bytes[2] = (byte)(Value.Year - 2000);

			return bytes;
		}

		/// <summary>Deserializes day, month and year since 2000 into a DateTime at midnight.</summary>
		/// <param name="bytes">A byte array containing a serialized date.</param>
		protected override void DeserializeCommandDataInternal(byte[] bytes) {
			// A reply of any other length, or an impossible date, leaves Value unchanged.
			if (bytes.Length == 3 && bytes[1] >= 1 && bytes[1] <= 12
				&& bytes[0] >= 1 && bytes[0] <= DateTime.DaysInMonth(2000 + bytes[2], bytes[1])) {
				Value = new DateTime(2000 + bytes[2], bytes[1], bytes[0]);
			}
		}

		#endregion ProtocolCommand Members
	}
}
