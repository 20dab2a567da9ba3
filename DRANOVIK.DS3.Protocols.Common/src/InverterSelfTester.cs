/*
 * Drives an inverter self test over a single connection, taken from the inverter's port in the
 * constructor. Start sends a write command carrying the byte 1. ReadSelfTestValues sends a read
 * command and returns its value as SelfTestData, and Close ends the connection. Both commands are
 * built from fixed setting and implementation records rather than the inverter's configuration.
 * Address is copied into each command when it is built, so it must be set beforehand.
 */
namespace DRANOVIK.DS3.Protocols.Common {
	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Interfaces;
	using DRANOVIK.DS3.Core.Protocols;
	using DRANOVIK.DS3.Protocols.Common.Commands;

	public class InverterSelfTester : IInverterSelfTester {
		private Log log;

		public InverterSelfTester(IInverter inverter) {
			this.Port = inverter.Port;
			this.Protocol = inverter.Protocol;
			this.Connection = inverter.Port.GetConnection();
			this.Inverter = inverter;
		}

		public IInverter Inverter { get; set; }
		public IPort Port { get; protected set; }
		public IProtocol Protocol { get; protected set; }
		public int Address { get; set; }

		private IConnection Connection { get; set; }

		public void Start() {
			ByteSettingCommand command = this.BuildStartSelfTestCommand();

			Connection.ExecuteCommand(command);
		}
		public void Close() {
			Connection.Close();
		}
		public SelfTestData ReadSelfTestValues() {
			SelfTestCommand command = this.BuildReadTestDataCommand();

			Connection.ExecuteCommand(command);
			// Returns null when the command's value is not SelfTestData.
			return command.GetValue() as SelfTestData;
		}

		protected virtual ByteSettingCommand BuildStartSelfTestCommand() {
			string id = "HardCoded_StartSelfTest";
			InverterSetting setting = new InverterSetting {
				ID = id,
				DataType = typeof(byte)
			};
			// The write sub command 0xd0 is at or above 0x80, which IsCommandWritable requires
			// before a payload is sent.
			SettingImplementation settingImp = new SettingImplementation {
				ID = id,
				CommandID = 0xff,
				ReadSubCommandID = 0x50,
				WriteSubCommandID = 0xd0,
				CommandType = typeof(ByteSettingCommand)
			};

			// Implementation is assigned in the initializer before SetValue runs, because SetValue
			// needs it for its input actions.
			var result = new ByteSettingCommand {
				AddressID = this.Address,
				CommandID = settingImp.CommandID,
				SubCommandID = settingImp.WriteSubCommandID,
				Protocol = this.Protocol,
				Setting = setting,
				Implementation = settingImp
			};
			result.SetValue(0x01);

			return result;
		}
		protected virtual SelfTestCommand BuildReadTestDataCommand() {
			

			string id = "HardCoded_ReadTestData";
			InverterSetting setting = new InverterSetting {
				ID = id,
				DataType = typeof(SelfTestData)
			};
			SettingImplementation settingImp = new SettingImplementation {
				ID = id,
				CommandID = 0xff,
				ReadSubCommandID = 0x51,
				CommandType = typeof(SelfTestCommand)
			};

			// 0x51 is below 0x80, so this read is framed with an empty payload.
			var result = new SelfTestCommand {
				AddressID = this.Address,
				CommandID = settingImp.CommandID,
				SubCommandID = settingImp.ReadSubCommandID,
				Protocol = this.Protocol,
				Setting = setting,
				Implementation = settingImp
			};

			return result;
		}
		#region ILoggable Members

		public Log Log {
			get {
				if(this.log == null) {
					this.log = new Log(this);
				}
				return this.log;
			}
		}

		#endregion

	}
}
