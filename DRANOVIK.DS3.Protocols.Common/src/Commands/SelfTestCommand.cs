namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;

	/// <summary>Represents a command reading the self test values of an inverter as a <see cref="SelfTestData" />.</summary>
	public class SelfTestCommand : SettingCommand<SelfTestData> {
		/// <summary>Initializes a new instance of  <see cref="SelfTestCommand" />.</summary>
		public SelfTestCommand() : base() {
		}

		/// <summary>Initializes a new instance of  <see cref="SelfTestCommand" />.</summary>
		public SelfTestCommand(IInverter inverter, InverterSetting setting) : base(inverter, setting) {
		}

		#region ProtocolCommand Members

		/// <summary>The self test values are only read, so no data is sent.</summary>
		protected override byte[] SerializeCommandDataInternal() {
			return new byte[0];
		}

		/// <summary>Keeps the reply bytes as they are; the editors decode them.</summary>
		/// <param name="bytes">The data bytes of the reply.</param>
		protected override void DeserializeCommandDataInternal(byte[] bytes) {
			Value = new SelfTestData { Data = bytes };
		}
		#endregion ProtocolCommand Members
	}
}
