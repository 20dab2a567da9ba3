/*
 * Sends raw firmware bytes as the payload and reads back an acknowledgment code followed by any
 * returned data.
 */
namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;

	public class FirmwareUpdateCommand : ProtocolCommand {

		public FirmwareUpdateCommand() {}
		public FirmwareUpdateCommand(IInverter inverter) : base(inverter) {}
		public FirmwareUpdateCommand(IInverter inverter, byte[] data) : base(inverter) {
			this.Data = data;
		}
		public FirmwareUpdateCommand(ILoggable loggable) : base(loggable) {}
		public FirmwareUpdateCommand(ILoggable loggable, byte[] data) : base(loggable) {
			this.Data = data;
		}

		public byte[] Data { get; set; }
		public FirmwareAcknowledgmentResponse Response { get; set; }

		public override byte[] SerializeCommandData() {
			return this.Data;
		}

		/// <summary>
		/// Replaces the base sub command check, so the command is written with a payload only when
		/// Data holds bytes.
		/// </summary>
		protected override bool IsCommandWritable() {
			return this.Data != null && this.Data.Length > 0;
		}

		public override void DeserializeCommandData(byte[] bytes) {
			// Only reached with at least one byte. A reply {r, a, b} gives Response r and Data {a,
			// b}, replacing the data that was sent.
			this.Response = (FirmwareAcknowledgmentResponse)bytes[0];
			this.Data = new byte[bytes.Length - 1];
			if(this.Data.Length > 0) {
				System.Buffer.BlockCopy(bytes, 1, this.Data, 0, bytes.Length - 1);
			}
		}
	}
}
