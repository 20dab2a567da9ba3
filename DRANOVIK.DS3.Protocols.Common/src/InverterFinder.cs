namespace DRANOVIK.DS3.Protocols.Common {
	using System;
	using System.Threading;

	using DRANOVIK.DS3.Core;
	using DRANOVIK.DS3.Core.Common;
	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Interfaces;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Protocols;

	/// <summary>
	/// Searches the bus addresses of a port for inverters. Each address from StartAddress to
	/// LastAddress is asked for the identification settings of CommonSettings.xml; an address
	/// that answers becomes an inverter of the best matching inverter type, is added to
	/// FoundInverters and is announced by InverterFound. The search runs on the calling thread
	/// (Find) or on a thread of its own (FindAsync), and ends with SearchCompleted.
	/// </summary>
	public class InverterFinder : IInverterFinder {
		/// <summary>The range searched unless StartAddress and LastAddress are set.</summary>
		public const int DefaultStartAddress = 1;
		public const int DefaultLastAddress = 254;

		/// <summary>How long Cancel waits at most for the search to stop.</summary>
		private static readonly TimeSpan CancelTimeout = TimeSpan.FromSeconds(10);

		private InverterCollection foundInverters;
		private Log log;

		public InverterFinder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration) {
			this.Port = port;
			this.Protocol = protocol;
			this.Configuration = configuration;
			this.StartAddress = DefaultStartAddress;
			this.LastAddress = DefaultLastAddress;
			this.LastFoundAddress = -1;
		}

		#region Events

		public event EventHandler<InverterFinderEventArgs> InverterFound;
		public event EventHandler<FinderProgressEventArgs> ProgressChanged;
		public event EventHandler SearchCompleted;

		protected virtual void OnInverterFound(InverterFinderEventArgs e) {
			var handler = this.InverterFound;
			if(handler != null) {
				handler(this, e);
			}
		}
		protected virtual void OnProgressChanged(FinderProgressEventArgs e) {
			var handler = this.ProgressChanged;
			if(handler != null) {
				handler(this, e);
			}
		}
		protected virtual void OnSearchCompleted(EventArgs e) {
			var handler = this.SearchCompleted;
			if(handler != null) {
				handler(this, e);
			}
		}

		#endregion

		#region Properties

		public IPort Port { get; protected set; }
		public IProtocol Protocol { get; protected set; }
		public ConfigurationValueCollection Configuration { get; set; }
		public int StartAddress { get; set; }
		public int LastAddress { get; set; }
		public int LastFoundAddress { get; protected set; }
		public bool IsSearching { get; protected set; }

		public InverterCollection FoundInverters {
			get {
				if(this.foundInverters == null) {
					this.foundInverters = new InverterCollection();
				}
				return this.foundInverters;
			}
		}

		/// <summary>Set by Cancel; the search loop stops at the next address.</summary>
		protected bool IsCanceling { get; set; }

		/// <summary>The progress last reported through ProgressChanged.</summary>
		protected int ProgressPercentage { get; set; }

		public Log Log {
			get {
				if(this.log == null) {
					this.log = new Log(this);
				}
				return this.log;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Asks a running search to stop and waits until it has, for at most ten seconds, so that
		/// a handler that waits for the calling thread cannot lock both.
		/// </summary>
		public void Cancel() {
			if(this.IsSearching) {
				this.IsCanceling = true;
				DateTime limit = DateTime.Now + CancelTimeout;
				while(this.IsSearching && DateTime.Now < limit) {
					Thread.Sleep(10);
				}
			}
		}

		/// <summary>Searches the whole address range and returns when the search has ended.</summary>
		public void Find() {
			this.FindInternally();
		}

		/// <summary>
		/// Asks one address for its identification. When it answers, the inverter is added to
		/// FoundInverters and announced, as in a search.
		/// </summary>
		public bool Find(int address) {
			IConnection connection = this.Port.GetConnection();
			connection.Open();
			try {
				IInverter inverter = this.FindAt(connection, address);
				if(inverter != null) {
					this.AddFoundInverter(inverter, address);
					return true;
				}
				return false;
			} finally {
				connection.Close();
			}
		}

		/// <summary>Starts the search on a thread of its own and returns at once; IsSearching is true
		/// from the moment this returns.</summary>
		public void FindAsync() {
			if(this.IsSearching) {
				return;
			}
			this.IsSearching = true;
			Thread thread = new Thread(this.FindInternally);
			thread.Name = "InverterFinder.FindAsync";
			thread.IsBackground = true;
			thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			thread.Start();
		}

		public int GetProgressPercentage() {
			return this.ProgressPercentage;
		}

		/// <summary>
		/// Asks the address of the identification whether this inverter is there. Returns an
		/// inverter for the given identification object, updated with what the device reports,
		/// or null when no inverter of that type and variant answers.
		/// </summary>
		public virtual IInverter FindInverter(InverterIdentification identification) {
			if(identification == null) {
				return null;
			}

			IConnection connection = this.Port.GetConnection();
			connection.Open();
			try {
				InverterIdentification found = this.ReadIdentification(connection, identification.Address);
				if(found == null || found.Type != identification.Type || found.Variant != identification.Variant) {
					return null;
				}
				identification.ID = found.ID;
				identification.PartNumber = found.PartNumber;
				identification.AcHardwareRevision = found.AcHardwareRevision;
				identification.AcFirmwareRevision = found.AcFirmwareRevision;

				return this.CreateInverterInstance(identification);
			} finally {
				connection.Close();
			}
		}

		/// <summary>Searches the address range without a limit.</summary>
		protected virtual void FindInternally() {
			this.FindInternally(0);
		}

		/// <summary>
		/// Searches from StartAddress to LastAddress. The search stops on Cancel, when a handler of
		/// InverterFound sets Cancel, or when limit inverters (0 means no limit) are found; a
		/// handler can also make it skip addresses. Failures end the search, which is always
		/// completed by SearchCompleted.
		/// </summary>
		protected virtual void FindInternally(int limit) {
			this.IsSearching = true;
			this.ProgressPercentage = 0;
			IConnection connection = null;
			bool isOpen = false;
			try {
				connection = this.Port.GetConnection();
				connection.Open();
				isOpen = true;
				this.CheckBufferSize(connection);

				int first = this.StartAddress;
				int count = Math.Max(1, this.LastAddress - first + 1);
				for(int address = first; address <= this.LastAddress && !this.IsCanceling; address++) {
					IInverter inverter = this.FindAt(connection, address);
					if(inverter != null) {
						InverterFinderEventArgs args = this.AddFoundInverter(inverter, address);
						if(args.Cancel) {
							break;
						}
						address += args.AddressesToSkip;
						if(limit != 0 && this.FoundInverters.Count >= limit) {
							break;
						}
					}

					int percent = Math.Min(100, (address - first + 1) * 100 / count);
					if(this.ProgressPercentage != percent) {
						this.ProgressPercentage = percent;
						this.OnProgressChanged(new FinderProgressEventArgs(this, percent));
					}
				}
			} catch(Exception exception) {
				this.Log.LogException(exception);
			} finally {
				if(isOpen) {
					connection.Close();
				}
			}

			this.IsSearching = false;
			this.IsCanceling = false;
			this.OnSearchCompleted(EventArgs.Empty);
		}

		/// <summary>
		/// Creates the inverter for an identification through the inverter type that supports it
		/// best, bound to this finder's port, the protocol that supports it best (this finder's
		/// protocol when none does) and a copy of this finder's configuration. Returns null when no
		/// inverter type supports the identification.
		/// </summary>
		protected IInverter CreateInverterInstance(InverterIdentification identification) {
			IInverter inverter;
			try {
				inverter = Context.Get<IInverterManager>().CreateInverterInstance(identification);
			} catch(CoreException exception) {
				this.Log.LogException(exception);
				return null;
			}

			IProtocol protocol = null;
			IProtocolManager protocols = Context.Get<IProtocolManager>();
			if(protocols != null) {
				protocol = protocols.FindBestProtocol(this.Port != null ? this.Port.Interface : null, identification);
			}

			ConfigurationValueCollection configuration = new ConfigurationValueCollection();
			if(this.Configuration != null) {
				foreach(ConfigurationValue value in this.Configuration) {
					configuration.Add(value.ID, value.Value);
				}
			}

			inverter.Initialize(this.Port);
			inverter.Initialize(protocol ?? this.Protocol);
			inverter.Initialize(configuration);

			return inverter;
		}

		/// <summary>Drops bytes still waiting on the connection, such as a reply that came after its
		/// time-out, so they are not taken for the next reply.</summary>
		protected void CheckBufferSize(IConnection connection) {
			connection.DiscardReadBuffer();
		}

		/// <summary>Reads the identification at an address and creates its inverter; null when the
		/// address does not answer or no inverter type supports it.</summary>
		private IInverter FindAt(IConnection connection, int address) {
			InverterIdentification identification = this.ReadIdentification(connection, address);
			this.CheckBufferSize(connection);
			if(identification == null) {
				return null;
			}
			return this.CreateInverterInstance(identification);
		}

		private InverterFinderEventArgs AddFoundInverter(IInverter inverter, int address) {
			this.LastFoundAddress = address;
			this.FoundInverters.Add(inverter);

			InverterFinderEventArgs args = new InverterFinderEventArgs(this, inverter) {
				Count = this.FoundInverters.Count,
				Percentage = this.GetProgressPercentage()
			};
			this.OnInverterFound(args);

			return args;
		}

		/// <summary>
		/// Reads the identification settings at an address. Returns null when the address does not
		/// answer the inverter type request; any later setting that fails stays empty.
		/// </summary>
		private InverterIdentification ReadIdentification(IConnection connection, int address) {
			object type = this.ReadCommonSetting(connection, address, DRANOVIK.DS3.Constants.CommonSettings.InverterType);
			if(type == null) {
				return null;
			}

			int typeAndVariant = Convert.ToInt32(type);
			InverterIdentification identification = new InverterIdentification {
				Address = address,
				Type = (typeAndVariant >> 8) & 0xFF,
				Variant = typeAndVariant & 0xFF,
				ID = this.ReadCommonSetting(connection, address, DRANOVIK.DS3.Constants.CommonSettings.SerialNumber) as string,
				PartNumber = this.ReadCommonSetting(connection, address, DRANOVIK.DS3.Constants.CommonSettings.EOE) as string
			};
			identification.AcHardwareRevision = this.ReadCommonVersion(connection, address, DRANOVIK.DS3.Constants.CommonSettings.AcHardwareRevision);
			identification.AcFirmwareRevision = this.ReadCommonVersion(connection, address, DRANOVIK.DS3.Constants.CommonSettings.AcFirmwareRevision);

			return identification;
		}

		private Version ReadCommonVersion(IConnection connection, int address, string id) {
			object value = this.ReadCommonSetting(connection, address, id);
			Version version;
			return value != null && Version.TryParse(value.ToString(), out version) ? version : null;
		}

		private object ReadCommonSetting(IConnection connection, int address, string id) {
			ISettingCommand command = this.ExecuteCommonRead(connection, address, id);
			return command != null ? command.GetValue() : null;
		}

		/// <summary>Runs the read command of a setting of CommonSettings.xml at an address; null when
		/// it gets no valid reply.</summary>
		private ISettingCommand ExecuteCommonRead(IConnection connection, int address, string id) {
			InverterSetting setting = GenericProtocol.CommonSettings.FindByID(id);
			ISettingImplementation implementation = GenericProtocol.CommonImplementations.FindByID(id);
			if(setting == null || implementation == null) {
				return null;
			}

			ISettingCommand command = implementation.CreateReadCommand();
			command.AddressID = address;
			command.Protocol = this.Protocol;
			command.Setting = setting;
			command.Configuration = this.Configuration;

			return connection.ExecuteCommand(command) ? command : null;
		}

		#endregion
	}
}
