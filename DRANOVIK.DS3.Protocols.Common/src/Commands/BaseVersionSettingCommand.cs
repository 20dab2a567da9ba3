/*
 * Reads a version setting from reply bytes, one byte per component, and sends no payload of its
 * own.
 */
namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using DRANOVIK.DS3.Core.Inverters;
	using System;

	public class BaseVersionSettingCommand : SettingCommand<Version> {

		public BaseVersionSettingCommand() { }
		public BaseVersionSettingCommand(IInverter inverter, InverterSetting setting) : base(inverter, setting) { }

		protected override byte[] SerializeCommandDataInternal() {
			return new byte[0];
		}

		protected override void DeserializeCommandDataInternal(byte[] bytes) {
			// Lengths 1 to 4 map to components in order, so {2, 5} gives 2.5 and a single byte
			// gives Minor 0. Any other length leaves Value unchanged.
			switch(bytes.Length) {
				case 1:
					this.Value = new Version((int)bytes[0], 0);
					break;
				case 2:
					this.Value = new Version((int)bytes[0], (int)bytes[1]);
					break;
				case 3:
					this.Value = new Version((int)bytes[0], (int)bytes[1], (int)bytes[2]);
					break;
				case 4:
					this.Value = new Version((int)bytes[0], (int)bytes[1], (int)bytes[2], (int)bytes[3]);
					break;
			}
		}
	}
}
