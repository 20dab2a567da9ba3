namespace DRANOVIK.DS3.Protocols.Common.Commands {
	using System;
	using System.IO;

	using DRANOVIK.DS3.Core.Common;
	using DRANOVIK.DS3.Core.Diagnostics;
	using DRANOVIK.DS3.Core.Protocols;
	using DRANOVIK.DS3.Core.Updates;

	/// <summary>
	/// Streams an encrypted firmware file to the AC controller of an inverter in one execution:
	/// a start frame, one frame per block and an end frame, each answered by the controller with
	/// one byte in the order of <see cref="AcFirmwareUpdateResponce" /> (0 = OK). The controller
	/// checks the file's CRC and signature itself and answers the end frame accordingly.
	/// </summary>
	public class AcFirmwareUpdateCommand : ProtocolCommand {
		/// <summary>The command ID of every frame of the transfer.</summary>
		public const int AcUpdateCommandID = 0xFD;
		/// <summary>Sub command of the start frame; its data is the file length, 4 bytes, high byte first.</summary>
		public const int StartSubCommandID = 0x80;
		/// <summary>Sub command of a block frame; its data is the block number, 2 bytes, high byte
		/// first, followed by the block.</summary>
		public const int BlockSubCommandID = 0x81;
		/// <summary>Sub command of the end frame, which carries no data.</summary>
		public const int EndSubCommandID = 0x82;
		/// <summary>The number of file bytes in one block frame.</summary>
		public const int BlockSize = 128;
		/// <summary>The number of attempts for one frame that gets no valid reply.</summary>
		private const int Retries = 3;

		private IFirmwareDownloader downloader;

		/// <summary>Initializes a new instance; a downloader passed as loggable supplies the inverter
		/// address and can interrupt the transfer.</summary>
		public AcFirmwareUpdateCommand(ILoggable loggable) : base(loggable) {
			this.downloader = loggable as IFirmwareDownloader;
			this.CommandID = AcUpdateCommandID;
		}

		/// <summary>Gets or sets the firmware to be downloaded.</summary>
		public FirmwareUpdate Update { get; set; }
		/// <summary>Gets or sets the stream with the encrypted firmware file.</summary>
		public Stream FirmwareData { get; set; }
		/// <summary>Gets or sets the share of the file sent so far, 0 to 100.</summary>
		public int ProgressPercentage { get; set; }
		/// <summary>Gets the result of the transfer.</summary>
		public AcFirmwareUpdateResponce Response { get; protected set; }

		/// <summary>Runs the whole transfer over the stream. Returns false when the controller did not
		/// accept the firmware; Response tells why.</summary>
		protected override bool WriteToStreamInternal(Stream stream) {
			if (this.downloader != null) {
				this.AddressID = this.downloader.Inverter != null ? this.downloader.Inverter.Identification.Address : this.downloader.Address;
			}
			this.ProgressPercentage = 0;

			byte[] file = ReadAll(this.FirmwareData);
			byte[] length = new byte[] { (byte)(file.Length >> 24), (byte)(file.Length >> 16), (byte)(file.Length >> 8), (byte)file.Length };

			this.Response = this.SendFrame(stream, StartSubCommandID, length);
			int blocks = (file.Length + BlockSize - 1) / BlockSize;
			for (int i = 0; i < blocks && this.Response == AcFirmwareUpdateResponce.OK; i++) {
				int size = Math.Min(BlockSize, file.Length - i * BlockSize);
				byte[] data = new byte[size + 2];
				data[0] = (byte)(i >> 8);
				data[1] = (byte)i;
				Buffer.BlockCopy(file, i * BlockSize, data, 2, size);

				this.Response = this.SendFrame(stream, BlockSubCommandID, data);
				this.ProgressPercentage = (i + 1) * 100 / blocks;
			}
			if (this.Response == AcFirmwareUpdateResponce.OK) {
				this.Response = this.SendFrame(stream, EndSubCommandID, new byte[0]);
			}
			if (this.Response == AcFirmwareUpdateResponce.OK) {
				this.ProgressPercentage = 100;
			}

			return this.Response == AcFirmwareUpdateResponce.OK;
		}

		/// <summary>All replies are read while writing, so only the result is left to report.</summary>
		protected override bool ReadFromStreamInternal(Stream stream) {
			return this.Response == AcFirmwareUpdateResponce.OK;
		}

		/// <summary>Sends one frame and reads its reply, with retries while the reply is missing or
		/// broken.</summary>
		private AcFirmwareUpdateResponce SendFrame(Stream stream, int subCommandID, byte[] data) {
			AcFirmwareUpdateResponce response = AcFirmwareUpdateResponce.NoResponceError;

			for (int attempt = 0; attempt < Retries; attempt++) {
				if (this.downloader != null && this.downloader.IsInterupting) {
					return AcFirmwareUpdateResponce.InteruptedByUser;
				}

				var frame = new FirmwareUpdateCommand(this, data) {
					AddressID = this.AddressID,
					CommandID = this.CommandID,
					SubCommandID = subCommandID
				};
				try {
					((IStreamWriter)frame).WriteToStream(stream);
					if (((IStreamReader)frame).ReadFromStream(stream)) {
						byte code = (byte)frame.Response;
						return Enum.IsDefined(typeof(AcFirmwareUpdateResponce), (int)code)
							? (AcFirmwareUpdateResponce)code
							: AcFirmwareUpdateResponce.UnknownResponceError;
					}
					response = AcFirmwareUpdateResponce.UnknownResponceError;
				} catch (TimeoutException) {
					response = AcFirmwareUpdateResponce.NoResponceError;
				} catch (IOException) {
					response = AcFirmwareUpdateResponce.NoResponceError;
				} catch (ProtocolException) {
					response = AcFirmwareUpdateResponce.UnknownResponceError;
				}
			}

			return response;
		}

		private static byte[] ReadAll(Stream stream) {
			if (stream == null) {
				return new byte[0];
			}
			using (var memory = new MemoryStream()) {
				stream.CopyTo(memory);
				return memory.ToArray();
			}
		}
	}
}
