namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using System.Collections.Generic;

	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;
	using DRANOVIK.DS3.Core.Interfaces;
	using System.IO;

	/// <summary>Executes a setting write for a group of child settings. This allows for writing more than one setting, 
	/// acknowledged by a single byte. Currently this is supported for basic settings.</summary>
	public class MultiSettingCommand : ProtocolCommand, ISettingCommand {
		/// <summary>
		/// This is created lazily by Commands and filled only while replies are deserialized.
		/// </summary>
		private CommandCollection commands;
		/// <summary>Gets or sets the parent setting.</summary>
		public InverterSetting Setting { get; set; }
		/// <summary>Gets or sets the <see cref="ISettingImplementation" /> instance.</summary>
		public ISettingImplementation Implementation { get; set; }

		/// <summary>Gets the child commands.</summary>
		public CommandCollection Commands {
			get {
				if (commands == null) {
					commands = new CommandCollection();
				}

				return commands;
			}
		}

		#region ISettingCommand Members

		/// <summary>Gets the value of a child setting.</summary>
		/// <returns>Returns the value of a child setting. This will always return null.</returns>
		public virtual object GetValue() {
			// The value is held in the child settings, so this composite never has a value of its
			// own.
			return null;
		}

		/// <summary>Gets the value of a child setting.</summary>
		/// <typeparam name="K">Type of the value to return.</typeparam>
		/// <returns>Returns an instance of type K. This will always return null.</returns>
		public virtual K GetValue<K>() {
			return (K)GetValue();
		}

		/// <summary>Sets a child setting's value.</summary>
		/// <param name="obj">The value of the child setting to set.</param>
		public virtual void SetValue(object obj) {
			// Do nothing...
		}

		#endregion ISettingCommand Members

		#region ProtocolCommand Members

		/// <summary>Serializes the data for sending to the inverter.</summary>
		/// <returns>A byte array containing the serialized child setting writes.</returns>
		public override byte[] SerializeCommandData() {
			// The child writes are joined in ChildSettings order with no separators. The device
			// relies on this order and on each child's fixed size.
			List<byte> data = new List<byte>();

			// All child setting are basic setting writes
			foreach (InverterSetting child in Setting.ChildSettings) {
				// The value is read from the inverter's current setting values, so children must
				// be updated there before serializing.
				var val = Inverter.GetSettingValueValue(child.ID);
				var command = Protocol.CreateSettingWriteCommand(Inverter, child, val) as ISettingCommand;

				if (command != null) {
					data.AddRange(command.SerializeCommandData());
				}
			}

			return data.ToArray();
		}

		/// <summary>Deserializes data received from an inverter.</summary>
		/// <param name="bytes">A byte array representing the data received from an inverter.</param>
		public override void DeserializeCommandData(byte[] bytes) {
			/* No data so don't do anything */
			if (bytes.Length > 0) {
				/* Move data for the next command */
				int start = 0;
				// Each reply slice is as long as its child's CommandSize. Children are read in the
				// same order used for writing, and a shorter reply makes Array.Copy throw.
				foreach (InverterSetting small in Setting.ChildSettings) {
					var command = Protocol.CreateSettingReadCommand(Inverter, small) as ISettingCommand;
					if (command != null) {
						var smallBytes = new byte[command.Implementation.CommandSize];
						System.Array.Copy(bytes, start, smallBytes, 0, smallBytes.Length);

						command.DeserializeCommandData(smallBytes);

						start += command.Implementation.CommandSize;

						// Children are marked Completed here because they are never sent on their
						// own.
						command.SetState(CommandState.Completed);
						Commands.Add(command);
					}
				}
			}
		}

		/// <summary>Must never be called as this command is made up of subcommands.</summary>
		/// <param name="stream"><see cref="Stream" />.</param>
		/// <returns>Always false.</returns>
		protected override bool WriteToStreamInternal(Stream stream) {
			// Never called because this command has no specific id; it is made up of subcommands
			return false;
		}
		#endregion ProtocolCommand Members
	}
}
