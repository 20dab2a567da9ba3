namespace DRANOVIK.DS3.Protocols.Common {
	using System;
	using System.Globalization;
	using System.Xml;

	using DRANOVIK.DS3.Core.Common;
	using DRANOVIK.DS3.Core.Protocols;
	using DRANOVIK.DS3.Protocols.Common.Commands;
	using DRANOVIK.DS3.Utilities.Xml;

	/// <summary>
	/// Describes how one setting is read and written: the command and sub commands of its frames,
	/// the size of its data and the command class that converts it. Read from the attributes
	/// "command", "read", "write", "size" and "commandtype" of a setting node of a definition file.
	/// </summary>
	public class SettingImplementation : BaseIdentifier, ISettingImplementation {
		private CommandActionCollection actions;

		#region ISettingImplementation Members

		public int CommandID { get; set; }
		public int ReadSubCommandID { get; set; }
		public int WriteSubCommandID { get; set; }
		public Type CommandType { get; set; }
		public int CommandSize { get; set; }

		/// <summary>Created on first read, so SettingCommand can always run it.</summary>
		public CommandActionCollection Actions {
			get {
				if(this.actions == null) {
					this.actions = new CommandActionCollection();
				}
				return this.actions;
			}
			set {
				this.actions = value;
			}
		}

		/// <summary>Creates a command of CommandType addressed to the read sub command.</summary>
		public ISettingCommand CreateReadCommand() {
			return this.CreateCommand(this.ReadSubCommandID);
		}

		/// <summary>Creates a command of CommandType addressed to the write sub command.</summary>
		public ISettingCommand CreateWriteCommand() {
			return this.CreateCommand(this.WriteSubCommandID);
		}

		/// <summary>
		/// Reads the implementation from a setting node. The numbers may be written in decimal or,
		/// with a "0x" prefix, in hex. A command type without a namespace names a class of
		/// DRANOVIK.DS3.Protocols.Common.Commands; otherwise it is an assembly qualified type name.
		/// Returns false for a null node or a node without a "command" attribute.
		/// </summary>
		public virtual bool Deserialize(XmlNode node) {
			string command = XmlAttributeHelper.GetString(node, "command");
			if(command == null) {
				return false;
			}

			this.ID = XmlAttributeHelper.GetString(node, "id");
			this.CommandID = ParseNumber(command);
			this.ReadSubCommandID = ParseNumber(XmlAttributeHelper.GetString(node, "read", "0"));
			this.WriteSubCommandID = ParseNumber(XmlAttributeHelper.GetString(node, "write", "0"));
			this.CommandSize = ParseNumber(XmlAttributeHelper.GetString(node, "size", "0"));
			this.CommandType = FindCommandType(XmlAttributeHelper.GetString(node, "commandtype"));
			this.Actions = Serializer.DeserializeList<ICommandAction, CommandActionCollection>(node.SelectSingleNode("actions"));

			return true;
		}

		#endregion

		private ISettingCommand CreateCommand(int subCommandID) {
			if(this.CommandType == null) {
				throw new ProtocolException(string.Format("The setting '{0}' names no known command type.", this.ID));
			}

			var command = (ISettingCommand)Activator.CreateInstance(this.CommandType, true);
			command.CommandID = this.CommandID;
			command.SubCommandID = subCommandID;
			command.Implementation = this;

			return command;
		}

		private static int ParseNumber(string text) {
			text = text.Trim();
			if(text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
				return int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			}
			return int.Parse(text, CultureInfo.InvariantCulture);
		}

		private static Type FindCommandType(string name) {
			if(string.IsNullOrEmpty(name)) {
				return null;
			}
			if(name.IndexOf('.') < 0) {
				return typeof(SettingImplementation).Assembly.GetType(typeof(ByteSettingCommand).Namespace + "." + name);
			}
			return Type.GetType(name);
		}
	}
}
