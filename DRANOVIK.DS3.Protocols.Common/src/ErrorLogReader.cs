namespace DRANOVIK.DS3.Protocols.Common {
	using System;

	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Protocols.Common.Commands;

	/// <summary>
	/// Reads the error log of an inverter line by line with <see cref="ErrorLogLineCommand" />,
	/// over the inverter's connection, using a command built here instead of from the configured
	/// settings, like the self tester.
	/// </summary>
	public class ErrorLogReader : IErrorLogReader {

		public ErrorLogReader(IInverter inverter) {
			this.Inverter = inverter;
		}

		public IInverter Inverter { get; protected set; }

		/// <summary>
		/// Reads the line with a one based index. Returns null when the inverter does not answer,
		/// or answers without data because the log holds no such line.
		/// </summary>
		public ErrorLogLine Read(ushort index) {
			ErrorLogLineCommand command = this.BuildReadLineCommand(index);

			if(!this.Inverter.ExecuteCommand(command) || command.Value.Timestamp == DateTime.MinValue) {
				return null;
			}
			return command.Value;
		}

		/// <summary>
		/// Command 0xff with sub command 0x52 sends the line index, two bytes high byte first; the
		/// reply holds the line as ErrorLogLineCommand decodes it (8 bytes), or no data.
		/// </summary>
		protected virtual ErrorLogLineCommand BuildReadLineCommand(ushort index) {
			return new ErrorLogLineCommand {
				Inverter = this.Inverter,
				AddressID = this.Inverter.Identification.Address,
				CommandID = 0xff,
				SubCommandID = 0x52,
				Protocol = this.Inverter.Protocol,
				Value = new ErrorLogLine { LineIndex = index }
			};
		}
	}
}
