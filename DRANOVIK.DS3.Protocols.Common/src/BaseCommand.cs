/*
 * Base for commands that frame themselves onto a stream. The explicit IStreamWriter and
 * IStreamReader implementations forward to the abstract WriteToStreamInternal and
 * ReadFromStreamInternal, which subclasses provide. When an inverter is given, it supplies both
 * the log and the configuration; otherwise each is created on first access.
 */
namespace DRANOVIK.DS3.Protocols.Common {
    using DRANOVIK.DS3.Core.Diagnostics;
    using DRANOVIK.DS3.Core.Inverters;
    using DRANOVIK.DS3.Core.Interfaces;
    using System;
    using System.IO;

    public abstract class BaseCommand : ICommand {

		private IInverter inverter;
		private ConfigurationValueCollection configurationValues;
		private Log log;

		/// <summary>
		/// Every other constructor chains here, so each command starts in the NotExecuted state.
		/// </summary>
		public BaseCommand() {
			this.State = CommandState.NotExecuted;
		}

		public BaseCommand(IInverter inverter) : this() {
			this.Inverter = inverter;
		}

		public BaseCommand(ILoggable loggable) : this() {
			this.Log = loggable.Log;
		}

		public IInverter Inverter {
			get {
				return this.inverter;
			}
			// Assigning a non-null inverter also replaces the log with the inverter's log;
			// assigning null keeps the current log.
			set {
				this.inverter = value;
				if(this.inverter != null) {
					this.Log = this.inverter.Log;
				}
			}
		}
		public ConfigurationValueCollection Configuration {
			get {
				// With an inverter, its configuration is fetched again on every get, overriding
				// any value stored through the setter.
				if(this.Inverter != null) {
					this.configurationValues = this.Inverter.Configuration;
				}
				if(this.configurationValues == null) {
					this.configurationValues = new ConfigurationValueCollection();
				}
				return this.configurationValues;
			}
			set {
				this.configurationValues = value;
			}
		}

		#region ICommand Members

		public Log Log {
			get {
				if(this.log == null) {
					this.log = new Log(this);
				}
				return this.log;
			}
			protected set {
				this.log = value;
			}
		}
		public TimeSpan Timeout { get; set; }
		public CommandState State { get; protected set; }
		public virtual void SetState(CommandState state) {
			this.State = state;
		}
		protected abstract bool WriteToStreamInternal(Stream stream);
		protected abstract bool ReadFromStreamInternal(Stream stream);
		#endregion

		#region IStreamWriter Members

		bool Core.Common.IStreamWriter.WriteToStream(Stream stream) {
			return this.WriteToStreamInternal(stream);
		}

		#endregion

		#region IStreamReader Members

		bool Core.Common.IStreamReader.ReadFromStream(Stream stream) {
			return this.ReadFromStreamInternal(stream);
		}

		#endregion
	}
}
