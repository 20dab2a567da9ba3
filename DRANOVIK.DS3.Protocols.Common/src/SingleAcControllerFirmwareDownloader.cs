namespace DRANOVIK.DS3.Protocols.Common {
	using System;

	using DRANOVIK.DS3.Core.Protocols;
	using DRANOVIK.DS3.Utilities.IO;
	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Protocols.Common.Firmware;
	using DRANOVIK.DS3.Core.Inverters;
	using DRANOVIK.DS3.Core.Interfaces;
	using DRANOVIK.DS3.Protocols.Common.Commands;

	/// <summary>Firmware downloader for a single AC controller.</summary>
	public class SingleAcControllerFirmwareDownloader : BaseFirmwareDownloader {
		AcFirmwareUpdateCommand cmd;
		IConnection connection;

		/// <summary>Initializes a new instance of <see cref="SingleAcControllerFirmwareDownloader" />.</summary>
		public SingleAcControllerFirmwareDownloader() {
			ID = "encripted_file_downloader";
		}

		/// <summary>Initializes a new instance of <see cref="SingleAcControllerFirmwareDownloader" />.</summary>
		public SingleAcControllerFirmwareDownloader(IInverter inverter, IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
			: base(inverter, port, protocol, configuration) {
			ID = "encripted_file_downloader";
		}

		/// <remarks>Special handling for this downloader is needed here because the library doesn't have the concept
		/// of encrypted files.</remarks>
		/// <summary>Download the firmware to the inverter.</summary>
		protected override void UpdateFirmwareInternally() {
			connection = Port.GetConnection();
			try {
				// Open connecting and send install mode
				if (!this.IsInterupting) {
					connection.Open();

					cmd = new AcFirmwareUpdateCommand(this);

					cmd.Update = this.Update;
					cmd.FirmwareData = this.FirmwareData;
					cmd.Configuration = this.Configuration;

					connection.ExecuteCommand(cmd);

					if (cmd.State == CommandState.Error) {
						cmd.ProgressPercentage = 0;
						IsUpdating = false;
					}

					CommandState = cmd.State;
					if (this.IsInterupting) {
						// Set result if command was executed
						Response = FirmwareAcknowledgmentResponse.Interrupted;
					}
				} else {
					IsUpdating = false;
					Response = FirmwareAcknowledgmentResponse.Interrupted;
					// This exception is caught and ignored just below. Only the state set before
					// throwing remains visible.
					throw new ProtocolException("Download interupted by user");
				}
			} catch (Exception) {
				if (!this.IsInterupting) {
					// Report the failure through the command state
					CommandState = CommandState.Error;
				}
			} finally {
				// Close connection no matter what
				connection.Close();
			}

			// This runs whether or not an exception occurred, so completion is always reported.
			IsUpdating = false;

			// Notify update end
			OnUpdateCompleted(EventArgs.Empty);
		}

		/// <summary>Returns the progress.</summary>
		/// <returns>A value ranging from 0 to 100 representing the current percentage progress in downloading the firmware.</returns>
		public override int GetProgressPercentage() {
			if (cmd == null) return 0;
			return cmd.ProgressPercentage;
		}

		/// <summary>Returns the <see cref="AcFirmwareUpdateResponce" />.</summary>
		/// <returns>The result of the download process.</returns>
		public override AcFirmwareUpdateResponce GetResult() {
			// This throws if called before an update has created cmd.
			return cmd.Response;
		}

		/// <summary>Closes the connection to the inverter.</summary>
		public override void Close() {
			if (Inverter != null) {
				Inverter.Disconnect();
			}

			if (connection != null) {
				// Make sure
				this.connection.Close();
			}
		}

		/// <summary>Gets and sets whether the download is being interrupted.</summary>
		public override bool IsInterupting {
			get {
				return base.IsInterupting;
			}
			set {
				// Setting interruption also clears the pause and update flags so the downloader is
				// not left paused while stopping.
				if (value) {
					// Stop updater
					IsPausing = false;
					IsUpdating = false;
				}

				base.IsInterupting = value;
			}
		}
	}
}
