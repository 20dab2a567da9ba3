/*
 * Holds a setting's value of type T and converts it to and from the setting's declared data type.
 * Input actions run before a value is stored, and output actions run after it is converted.
 * Subclasses supply the byte encoding through the Internal serialize and deserialize hooks. The
 * public overrides send an empty payload when Value is null and skip empty replies, which leaves
 * Value as it was.
 */
namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;
	using System;
	using System.ComponentModel;

	public abstract class SettingCommand<T> : ProtocolCommand, ISettingCommand {

		public SettingCommand() { }

		public SettingCommand(IInverter inverter, InverterSetting setting) : base(inverter) {
			this.Setting = setting;
		}

		protected T Value {
			get;
			set;
		}
		#region ISettingCommand Members

		public InverterSetting Setting { get; set; }
		public ISettingImplementation Implementation { get; set; }

		public virtual object GetValue() {
			// Setting must be assigned, since its DataType chooses the output type.
			var value = this.Convert(this.Value, this.Setting.DataType);

			// apply filters
			if(this.Implementation != null && this.Implementation.Actions.Count > 0) {
				value = this.Implementation.Actions.Perform(value, CommandActionDirection.Output);
			}
			
			return value;
		}
		public virtual K GetValue<K>() {
			return (K)this.GetValue();
		}
		public virtual void SetValue(object obj) {
			// Implementation is dereferenced without a check here, so it must be assigned before
			// SetValue is called.
			obj = Implementation.Actions.Perform(obj, CommandActionDirection.Input);
			this.Value = this.Convert<T>(obj);
		}
		protected K Convert<K>(object value) {
			object result = this.Convert(value, typeof(K));
			return (K)result;
		}
		protected object Convert(object value, Type targetType) {
			if(value == null) {
				return null;
			}
			if(targetType == null) {
				return value;
			}

			Type sourceType = value.GetType();
			if(sourceType == targetType) {
				return value;
			}


			if(sourceType == typeof(System.Version) && targetType == typeof(string)) {
				if(this.Inverter != null) {
					var v = (System.Version)value;
					// Counts the defined components, since Version reports unset Build and
					// Revision as -1; 3.5 counts 2 and 1.2.3 counts 3.
					int i = (v.Major != -1 ? 1 : 0)
							+ (v.Minor != -1 ? 1 : 0)
							+ (v.Build != -1 ? 1 : 0)
							+ (v.Revision != -1 ? 1 : 0);

					// One or four components, or no inverter at all, fall through to the general
					// conversions below.
					switch(i) {
						case 1:
							break;
						// Two components print Minor with two digits, so 3.5 becomes "3.05". For
						// iMicro the parts are swapped when the inverter's AC firmware minor is 10
						// or more.
						case 2:
							// some iMicro inverters had Major and Minor swapped. 
							if(Inverter.Identification.Variant == Core.Inverters.InverterVariants.iMicro) {
								if(this.Inverter.Identification.AcFirmwareRevision.Minor < 10) {
									return string.Format("{0}.{1:00}", ((System.Version)value).Major, ((System.Version)value).Minor);
								} else {
									return string.Format("{0}.{1:00}", ((System.Version)value).Minor, ((System.Version)value).Major);
								}
							}
							return string.Format("{0}.{1:00}", ((System.Version)value).Major, ((System.Version)value).Minor);
						case 3:
							return string.Format("{0}.{1}.{2}", ((System.Version)value).Major, ((System.Version)value).Minor, ((System.Version)value).Build);
					}

				}
			}

			if(targetType == typeof(short)) {
				return (short)System.Convert.ToInt32(value);
			}

			var converter = TypeDescriptor.GetConverter(sourceType);

			// When no converter applies, the value is returned unchanged, so the cast in
			// Convert<K> can then throw.
			if(converter.CanConvertTo(targetType)) {
				return converter.ConvertTo(value, targetType);
			}

			return value;
		}

		#endregion

		

		public override byte[] SerializeCommandData() {
			if(this.Value == null) {
				return new byte[0];
			}
			return this.SerializeCommandDataInternal();
		}

		protected virtual byte[] SerializeCommandDataInternal() {
			return new byte[0];
		}

		public override void DeserializeCommandData(byte[] bytes) {
			if(bytes.Length > 0) {
				this.DeserializeCommandDataInternal(bytes);
			}
		}
		protected virtual void DeserializeCommandDataInternal(byte[] bytes) {
		}
	}
}
