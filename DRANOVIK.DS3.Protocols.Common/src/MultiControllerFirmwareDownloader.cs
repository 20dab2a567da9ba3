/*
 * Drives a firmware download to one controller on the worker thread that the base class's
 * UpdateFirmwareAsync starts. The firmware is parsed once from the Intel HEX stream in
 * FirmwareData into a block image. The connection is then opened with 0x80 and initialized with
 * 0x01, the controller's reply is checked against the image's revision bytes, every block but the
 * last goes out as 0x02 and the last as 0x03, and slave controllers get a closing 0x04. The send
 * loops share the retries field with the Check methods: the loops count it down, a matching reply
 * sets it to -1 to end the loop, and OnBadSendData throws when it is exactly 0.
 */
using System;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Protocols.Common.Firmware;
using DRANOVIK.DS3.Utilities.IO;
using DRANOVIK.DS3.Protocols.Common.Commands;
using System.Text;
using System.Threading;
using DRANOVIK.DS3.Utilities;

namespace DRANOVIK.DS3.Protocols.Common
{
	/// <summary>
	/// Downloads HEX files to inverters.
	/// </summary>
	public class MultiControllerFirmwareDownloader : BaseFirmwareDownloader
	{
		#region Private Members
		/// <summary>
		/// Read from the "internalAddress" configuration key (default 0) on every run; when nonzero
		/// it becomes the first byte of the initialization payload.
		/// </summary>
		private int						internalAddress;
		/// <summary>
		/// Shared countdown. Send loops decrement it, the Check methods set it to -1 on the
		/// expected reply, and OnBadSendData throws when it is 0.
		/// </summary>
		private int						retries;
		/// <summary>
		/// Loaded only while null, so later runs on this instance, including nested retries, reuse
		/// the image built on the first run.
		/// </summary>
		private FirmwareImage			firmwareImage;
		/// <summary>
		/// Per-block attempt budget passed to SendData; CheckSendOneBlockResponse also derives its
		/// silent-NoResponse window from it.
		/// </summary>
		private int							NumberOfRetries = 300;
		/// <summary>
		/// Set per run to 0xFB for slave controllers and 0xFA otherwise, and used as the CommandID
		/// of every command built.
		/// </summary>
		private	int						mainCommand;
		#endregion

		#region Public constructors

		/// <summary>
		/// Creates an uninitialized instance of HexDownloader.
		/// </summary>
		public MultiControllerFirmwareDownloader()
			: base()
		{
			ID = "hex_file_downloader";
		}

		/// <summary>
		/// Creates an instance of HexDownloader.
		/// </summary>
		/// <param name="inverter">The inverter with the firmware that needs to be updated.</param>
		/// <param name="port">The port where the inverter is attached.</param>
		/// <param name="protocol">The protocol used to communicate with the inverter.</param>
		/// <param name="configuration">All key paramteres that controlls the download process</param>
		public MultiControllerFirmwareDownloader(IInverter inverter, IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
			: base(inverter, port, protocol, configuration)
		{
			ID = "hex_file_downloader";
		}
		#endregion

		#region Public Methods

		public override void Close()
		{
			// Connection is only assigned inside an update run, so closing before any run does
			// nothing.
			if (Connection != null)
				Connection.Close();
		}

		#endregion

		#region Private Properties
		/// <summary>
		/// Payload of the most recent command's reply, overwritten by every SendCommand;
		/// CheckCompatibility relies on it still holding the 0x01 reply.
		/// </summary>
		private byte[] ControllerData { get; set; }
		#endregion

		#region Protected Methods

		protected IConnection Connection { get; set; }
		/// <summary>
		/// Raised block by block in SendData and set to 100 only after the whole sequence succeeds.
		/// </summary>
		protected int CurrentProgress { get; set; }
		//Get current progress
		//returns the number of percenatge of update.....
		public override int GetProgressPercentage()
		{
			return CurrentProgress;
		}

		// Getsthe result of the update
		public override AcFirmwareUpdateResponce GetResult()
		{
			// Returns Success without consulting Response or CommandState.
			return  AcFirmwareUpdateResponce.Success;
		}

		//Load firmware from hex file to the controlers firmware image 
		private void LoadFirmwareImage(byte firstBlockOffset, byte wordSize)
		{
			OnResponseChanged(FirmwareAcknowledgmentResponse.LoadingFromImage);
			IntelHexFile hexFile = IntelHexFile.FromFile(FirmwareData);
			// The block layout uses the first block offset and word size of the controller given
			// on the run that loads the image.
			firmwareImage = FirmwareImage.FromIntelHexFile(firstBlockOffset, wordSize, hexFile);
		}

		#endregion

		//Updating firmware via hex file
		protected override void UpdateFirmwareInternally()
		{
			// Runs on the update thread, so Controller must be set before UpdateFirmwareAsync is
			// called.
			if (Controller == null)
				throw new NullReferenceException("A Controller must be specified!");

			UpdateFirmwareInternally(Controller);
		}

		private void UpdateFirmwareInternally(Controller controller)
		{
			if (controller != null)
			{// reset result for each new controller
				mainCommand = controller.IsSlave ? 0xFB: 0xFA;
				internalAddress = Configuration.Get<int>("internalAddress", 0);
				try
				{
					// second get the image to update!
					OnResponseChanged(FirmwareAcknowledgmentResponse.GetController);
					// A fresh connection is taken from the port on every run, including nested
					// retries.
					Connection = Port.GetConnection();
					byte firstBlockOffset = controller.FirstBlockOffset;
					byte wordSize = controller.WordSize;
					if (firmwareImage == null)
						LoadFirmwareImage(firstBlockOffset, wordSize);
	
					// and all the others - read the firmware bytes from the hex file to firmware image
					OpenConnection(1);						// first open the connection and send a message to initialize the inverter
					InitializeDownload(internalAddress, 1);
					CheckCompatibility();
					SendData(NumberOfRetries);				// than after openning and sending the inicialization send the firmware data
					// SendOneBlock sets HasStarted on its first send; it is cleared once all
					// blocks are out.
					HasStarted = false;
					// Without force, the 0x04 termination goes only to slave controllers.
					EnsureSslTermination();
					OnResponseChanged(FirmwareAcknowledgmentResponse.Finalizing);
					CurrentProgress = 100;
				}
				catch (FirmwareDownloaderProtocolException ex)
				{
					// Clearing the flag first keeps SendCommand from refusing the 0x03 and 0x04
					// that UnsetBootloaderflag sends; the exception is then reported with its
					// message as the event sender, and the run falls through to completion.
					IsInterupting = false;
					UnsetBootloaderflag();
					OnResponseChanged(ex);
				}
				catch (ProtocolException ex)
				{
					throw new ProtocolException(ex.Message, ex.InnerException);
				}
				catch (Exception)
				{
					// Any other failure restarts the whole update through the public entry;
					// RetriesToDo is zeroed after the nested run, so the loop makes at most one
					// nested attempt per level, and the nested run raises the completion itself.
					while (RetriesToDo > 0)
					{
						RetriesToDo--;
						RetriesDone++;
						// Termination is forced, so it is sent even to non-slave controllers
						// before the restart.
						EnsureSslTermination(true);
						UpdateFirmwareInternally();
						RetriesToDo = 0;
						return;
					}

				}
			}
			// Reached after success, after a FirmwareDownloaderProtocolException, and after a
			// generic failure once RetriesToDo is exhausted.
			IsUpdating = false;
			OnUpdateCompleted(EventArgs.Empty);
		}

		private void CheckCompatibility()
		{
			OnResponseChanged(FirmwareAcknowledgmentResponse.Comparing);
			// The check runs only on a 9-byte reply; any other length skips it without error.
			if (ControllerData.Length == 9)
			{
				CompatibilityInformation fromController = new CompatibilityInformation(ControllerData);
				CompatibilityInformation fromImage = new CompatibilityInformation(this.firmwareImage.RevisionBytes);
				bool variantState = fromController.Variant == fromImage.Variant;
				bool deviceAddressState = fromController.ControlAddress == fromImage.ControlAddress;
				bool compatibilityKeyState = fromController.CompatibilityKey == fromImage.CompatibilityKey;
				bool result = variantState && deviceAddressState && compatibilityKeyState;

				if (!result)
				{
					// A mismatch is never retried.
					RetriesToDo = 0;

					FirmwareAcknowledgmentResponse response = FirmwareAcknowledgmentResponse.WrongControl;
					int mismatchCounter = 0;
					if (!variantState)
						mismatchCounter += 1;

					if (!deviceAddressState)
						mismatchCounter += 1;

					if (!compatibilityKeyState)
						mismatchCounter += 1;

					StringBuilder mismatchMessage = new StringBuilder();

					// Example: a variant and key mismatch builds "mismatching devices and
					// compatibility key (exp key: …, obs key: …)", and a controller and key
					// mismatch builds "mismatching controllers and compatibility key".
					if (mismatchCounter > 0)
					{
						mismatchMessage.Append("mismatching ");
						if (mismatchCounter == 1)
						{
							if (!variantState)
								mismatchMessage.Append("devices");
							if (!deviceAddressState)
								mismatchMessage.Append("controllers");
							if (!compatibilityKeyState)
								mismatchMessage.Append("compatibility key");
						}
						else
						{
							if (mismatchCounter == 2)
							{
								if (!variantState)
									mismatchMessage.Append("devices and ");
								if (!deviceAddressState)
									mismatchMessage.Append("controllers");
								if (variantState)
									mismatchMessage.Append(" and ");
								if (!compatibilityKeyState)
									mismatchMessage.Append("compatibility key");
							}
							else
							{
								if (!variantState)
									mismatchMessage.Append("devices, controllers and compatibility key");
							}
						}

						if (!compatibilityKeyState)
						{
							mismatchMessage.Append(String.Format(" (exp key: {0}, obs key: {1})", fromImage.CompatibilityKey, fromController.CompatibilityKey));
						}
					}

					// A null Data makes SendBlock send 0x03 with an empty payload; its reply is
					// ignored before throwing.
					FirmwareImageBlock fakeBlock = new FirmwareImageBlock() { Data = null };
					SendBlock(0x03, fakeBlock);
					RetriesToDo = 0;

					throw new FirmwareDownloaderProtocolException(response, mismatchMessage.ToString());
				}
			}
		}

		// Opens the connection --"Start Session" in terms of boot loader
		private void OpenConnection(int retriesToDo)
		{
			OnResponseChanged(FirmwareAcknowledgmentResponse.OpeningConnection, RetriesDone);
			
			// While paused or interrupted, nothing is opened or sent and the method returns
			// without error.
			if (!IsPausing && !IsInterupting)
			{
				Connection.Open();
				FirmwareAcknowledgmentResponse observedResponse = FirmwareAcknowledgmentResponse.NotSent;
				DateTime tryUntil	=	DateTime.Now;
				tryUntil = tryUntil.AddSeconds(30);

				// Polls 0x80 until Accepted or 30 seconds pass; the deadline is checked only after
				// a send, so at least one command goes out.
				while (observedResponse != FirmwareAcknowledgmentResponse.Accepted)
				{
					observedResponse = SendCommand(0x80);
					if (tryUntil <  DateTime.Now)
						break;
				}
				// Its result is ignored. NoResponse passes silently, and other failures throw only
				// if the retries field is 0, which is its value on a fresh instance.
				CheckOpenConnectionResponse(observedResponse, 0x80);
			}
		}

		private void InitializeDownload(int internalAddress, int tries)
		{
			FirmwareAcknowledgmentResponse observedResponse = FirmwareAcknowledgmentResponse.NotSent;
			byte[] data;
			// Empty payload for address 0; otherwise the address byte followed by ten fixed filler
			// bytes.
			if (this.internalAddress == 0)
				data = new byte[] { };
			else
				data = new byte[] { (byte)this.internalAddress, 0x4C, 0x4C, 0x4C, 0x4C, 0x4C, 0x4C, 0x4C, 0x4C, 0x4C, 0x4C };
			int triesChanged = 0;
			// Called with tries = 1, so only one round is made. While paused, the loop spins
			// without decrementing and reports SyncingFirmware again each turn.
			while (tries > 0)
			{
				OnResponseChanged(FirmwareAcknowledgmentResponse.SyncingFirmware, triesChanged++);
				if (!IsPausing)
				{
					tries--;
					DateTime tryUntil = DateTime.Now;
					tryUntil = tryUntil.AddSeconds(30);

					while (observedResponse != FirmwareAcknowledgmentResponse.Accepted)
					{
						observedResponse = SendCommand(0x01, data);
						if (tryUntil < DateTime.Now)
							break;
					}
					// Unlike the open check, NoResponse counts as a failure here.
					CheckInitializationResponse(observedResponse, 0x01);
					if (observedResponse == FirmwareAcknowledgmentResponse.Accepted)
						return;
				}
			}
			// This plain exception reaches the generic catch in UpdateFirmwareInternally, which
			// may restart the whole update.
			throw new Exception("RETRY..");
		}

		public override bool IsInterupting
		{
			get { return base.IsInterupting; }
			set
			{
				// The pause is cleared so a SendCommand spinning in its pause loop proceeds, and
				// the slave termination is sent before base.IsInterupting becomes true, so
				// SendCommand does not refuse it; Controller must not be null here.
				if (value)
				{
					//Stopping form interupting
					IsPausing = false;
					if (Controller.IsSlave)
						EnsureSslTermination();
					Response = FirmwareAcknowledgmentResponse.InterruptedByUser;
					IsUpdating = false;
				}

				base.IsInterupting = value;
			}
		}

		private void UnsetBootloaderflag()
		{
			// Sends 0x03 with an empty payload and ignores the reply, then forces the 0x04
			// termination.
			SendCommand(0x03, new byte[] { });
			EnsureSslTermination(true);
		}

		private void SendData(int retries)
		{
			OnResponseChanged(FirmwareAcknowledgmentResponse.SendingData);
			// An image with no blocks sends nothing.
			if (firmwareImage.Blocks.Count > 0)
			{
				int nrOfBlocks = firmwareImage.Blocks.Count;
				if (nrOfBlocks > 1)
				{
					// progressbar value changed for every block send
					for (var i = 0; i < nrOfBlocks - 1; i++)
					{
						// The budget is reset before each block, so every block gets the full 300
						// attempts.
						this.retries = retries;
						// Example with 4 blocks: 0, 25 and 50 before the first three blocks; the
						// last block leaves it unchanged, and the caller then sets 100.
						CurrentProgress = (int)((decimal)100 / nrOfBlocks * i);

						Response = SendOneBlock(0x02, firmwareImage.Blocks[i]);
						// The base class raises the event only when the response differs from the
						// last one reported.
						OnResponseChanged(Response);
					}
				}

				this.retries = retries;
				Response = SendLastBlock(0x03, firmwareImage.Blocks[firmwareImage.Blocks.Count - 1]);
			}
		}

		private FirmwareAcknowledgmentResponse SendOneBlock(int subCommand, FirmwareImageBlock dataBlock)
		{
			FirmwareAcknowledgmentResponse observedResponse = FirmwareAcknowledgmentResponse.None;

			// The counter drops before each send. A failure with retries at 0, on the 300th
			// attempt, makes OnBadSendData throw, except for a NoResponse during the first 30
			// attempts.
			while (retries > 0)
			{
				retries--;
				observedResponse = SendBlock(subCommand, dataBlock);
				if (!HasStarted) HasStarted = true;
				if (CheckSendOneBlockResponse(observedResponse, subCommand)) 
					break;
			}

			return observedResponse;
		}

		private FirmwareAcknowledgmentResponse SendLastBlock(int subCommand, FirmwareImageBlock dataBlock)
		{
			FirmwareAcknowledgmentResponse observedResponse = FirmwareAcknowledgmentResponse.NotSent;

			while (retries > 0)
			{
				// The counter drops after the send but before the check, so a failed 300th attempt
				// sees retries at 0 and throws.
				observedResponse = SendBlock(subCommand, dataBlock);
				retries--;
				CheckSendLastBlockResponse(observedResponse, subCommand);
			}
			return observedResponse;
		}

		protected virtual FirmwareAcknowledgmentResponse SendBlock(int subCommandID, FirmwareImageBlock block)
		{
			byte[] data;

			if (block.Data != null) {
				// The block number goes first as two little-endian bytes; for example, block 258
				// becomes 0x02, 0x01, followed by the block data.
				data = ByteHelper.Concate(ByteHelper.FromUInt16ToLittleEndian(block.BlockNumber), block.Data);
							
			} else {
				data = new byte[] {};
			}
			
			return SendCommand(subCommandID, data);
		}
		protected virtual FirmwareAcknowledgmentResponse SendCommand(int subCommandID)
		{
			return SendCommand(subCommandID, new byte[] { });
		}
		protected virtual FirmwareAcknowledgmentResponse SendCommand(int subCommandID, byte[] data)
		{
			try
			{
				// Polls every 10 ms; setting IsInterupting to true also clears IsPausing and ends
				// this wait.
				while (IsPausing)
				{
					Thread.Sleep(10);
				}
				if (!IsInterupting)
				{
					//1. create command
					FirmwareUpdateCommand command = BuildCommand(mainCommand, subCommandID, data);
					
					//2. execute command
					Connection.ExecuteCommand(command);
					
					//3.read results
					ControllerData = command.Data;
					CommandState = command.State;

					switch (command.State)
					{
						case CommandState.Timeout:
							//alert the progress bar so it can act accordingly
							{
								// Timeouts and failures are mapped to NoResponse and BadChecksum,
								// and pending input is discarded so stale bytes are not read as
								// the next reply.
								command.Response = FirmwareAcknowledgmentResponse.NoResponse;
								Connection.DiscardReadBuffer();
								break;
							}

						case CommandState.Failure:
							{
								command.Response = FirmwareAcknowledgmentResponse.BadChecksum;
								Connection.DiscardReadBuffer();
								break;
							}
						default:
							break;
					}

					return command.Response;

				}
				else
				{
					IsUpdating = false;
					throw new FirmwareDownloaderProtocolException(FirmwareAcknowledgmentResponse.InterruptedByUser, "Download interupted by user");
				}
			}
			catch (FirmwareDownloaderProtocolException ex)
			{
				// Rethrown with the same response and message so the generic catch below does not
				// swallow it.
				throw new FirmwareDownloaderProtocolException(ex.Response, ex.Message);
			}
			catch (System.TimeoutException)
			{
				// A timeout becomes NoResponse, which the polling and retry loops treat as a
				// retryable reply.
				return FirmwareAcknowledgmentResponse.NoResponse;
			}
			catch (Exception)
			{
				// Any other error is reported as InterruptedByUser, which the block checks count
				// as a failed attempt.
				return FirmwareAcknowledgmentResponse.InterruptedByUser;
			}
		}

		private FirmwareUpdateCommand BuildCommand(int commandID, int subCommandID, byte[] data)
		{
			// The "LongTimeout" string defaults to "true" and is parsed by Convert.ToBoolean,
			// which throws FormatException on other text.
			bool usesLongTimeouts = Convert.ToBoolean(Configuration.Get<string>("LongTimeout", "true"));
			int timeout;
			if (usesLongTimeouts)
				timeout = 5000;
			else
			{
				timeout = 300;
				// Short mode gives 300 ms per command, or 1500 ms for 0x03; long mode gives 5000
				// ms for every command.
				if (subCommandID == 0x03) timeout = 1500; // some battery controllers need a lot more time for flash write-back
			}

			FirmwareUpdateCommand command = new FirmwareUpdateCommand()
			{
				AddressID = Address,
				CommandID = commandID,
				SubCommandID = subCommandID,
				Data = data,
				Timeout = TimeSpan.FromMilliseconds(timeout),
				Configuration = Configuration
			};

			return command;
		}

		private bool CheckOpenConnectionResponse(FirmwareAcknowledgmentResponse observedResponse, int subCommand)
		{
			switch (observedResponse)
			{
				case FirmwareAcknowledgmentResponse.Accepted:
					{
						CommandState = CommandState.Success;
						// Setting -1 ends any loop that tests retries > 0 and keeps OnBadSendData
						// from throwing.
						retries = -1;
						return true;
					}
				// NoResponse is accepted without complaint while the session is being opened.
				case FirmwareAcknowledgmentResponse.NoResponse:
					return true;
				case FirmwareAcknowledgmentResponse.NotSent:
				case FirmwareAcknowledgmentResponse.AcceptedUnfinished:
				case FirmwareAcknowledgmentResponse.OverrunError:
				case FirmwareAcknowledgmentResponse.AcceptedDone:
				case FirmwareAcknowledgmentResponse.BadControl:
				case FirmwareAcknowledgmentResponse.BadLength:
				case FirmwareAcknowledgmentResponse.BadChecksum:
					{
						OnBadSendData(FirmwareAcknowledgmentResponse.Accepted, observedResponse);
						
						return false;
					}
			}
			return false;
		}

		private bool CheckInitializationResponse(FirmwareAcknowledgmentResponse observedResponse, int subCommand)
		{
			switch (observedResponse)
			{
				case FirmwareAcknowledgmentResponse.Accepted:
					{
						retries = -1;
						return true;
					}
				case FirmwareAcknowledgmentResponse.NotSent:
				case FirmwareAcknowledgmentResponse.AcceptedUnfinished:
				case FirmwareAcknowledgmentResponse.OverrunError:
				case FirmwareAcknowledgmentResponse.AcceptedDone:
				case FirmwareAcknowledgmentResponse.BadControl:
				case FirmwareAcknowledgmentResponse.BadLength:
				case FirmwareAcknowledgmentResponse.BadChecksum:
				case FirmwareAcknowledgmentResponse.NoResponse:
					{
						OnBadSendData(FirmwareAcknowledgmentResponse.Accepted, observedResponse);
						
						return false;
					}
			}
			return false;
		}

		private bool CheckSendOneBlockResponse(FirmwareAcknowledgmentResponse observedResponse, int subCommand)
		{
			switch (observedResponse)
			{
				case FirmwareAcknowledgmentResponse.AcceptedUnfinished:
					{
						retries = -1;
						return true;
					}
				case FirmwareAcknowledgmentResponse.Accepted:
				case FirmwareAcknowledgmentResponse.NotSent:
				case FirmwareAcknowledgmentResponse.OverrunError:
				case FirmwareAcknowledgmentResponse.AcceptedDone:
				case FirmwareAcknowledgmentResponse.BadControl:
				case FirmwareAcknowledgmentResponse.BadLength:
				case FirmwareAcknowledgmentResponse.BadChecksum:
				case FirmwareAcknowledgmentResponse.InterruptedByUser:
					{
						OnBadSendData(FirmwareAcknowledgmentResponse.AcceptedUnfinished, observedResponse);
						return false;
					}
				case FirmwareAcknowledgmentResponse.NoResponse:
					{
						// With 300 attempts the threshold is 270, so NoResponse goes unreported
						// during the first 30 attempts (retries 299 down to 270).
						if (retries < NumberOfRetries - 30) //the first time we get no response is ok
						{
							OnBadSendData(FirmwareAcknowledgmentResponse.AcceptedUnfinished, observedResponse);						
						}
						return false;
					}
			}
			return false;
		}

		private bool CheckSendLastBlockResponse(FirmwareAcknowledgmentResponse observedResponse, int subCommand)
		{
			switch (observedResponse)
			{
				case FirmwareAcknowledgmentResponse.AcceptedDone:
					{
						retries = -1;
						return true;
					}
				case FirmwareAcknowledgmentResponse.Accepted:
				case FirmwareAcknowledgmentResponse.NotSent:
				case FirmwareAcknowledgmentResponse.AcceptedUnfinished:
				case FirmwareAcknowledgmentResponse.OverrunError:
				case FirmwareAcknowledgmentResponse.BadControl:
				case FirmwareAcknowledgmentResponse.BadLength:
				case FirmwareAcknowledgmentResponse.BadChecksum:
				case FirmwareAcknowledgmentResponse.NoResponse:
				case FirmwareAcknowledgmentResponse.InterruptedByUser:
					{
						OnBadSendData(FirmwareAcknowledgmentResponse.AcceptedDone, observedResponse);
						
						return false;
					}
			}
			return false;
		}

		private bool CheckSslTerminationResponse(FirmwareAcknowledgmentResponse observedResponse, int subCommand)
		{
			switch (observedResponse)
			{
				// Only Accepted ends the loop; other replies never throw, and EnsureSslTermination
				// ignores the result.
				case FirmwareAcknowledgmentResponse.Accepted:
				{
						retries = -1;
						return true;
				}
				case FirmwareAcknowledgmentResponse.NotSent:
				case FirmwareAcknowledgmentResponse.AcceptedUnfinished:
				case FirmwareAcknowledgmentResponse.OverrunError:
				case FirmwareAcknowledgmentResponse.BadControl:
				case FirmwareAcknowledgmentResponse.BadLength:
				case FirmwareAcknowledgmentResponse.BadChecksum:
				case FirmwareAcknowledgmentResponse.NoResponse:
					return false;
			}
			return false;
		}

		private void OnBadSendData(FirmwareAcknowledgmentResponse expectedResponse, FirmwareAcknowledgmentResponse observedResponse)
		{
			// Only an exact 0 throws; the -1 set after success never does, and any other value
			// just reports the response with the retries left.
			if (retries == 0)
			{
				throw new FirmwareDownloaderProtocolException(observedResponse); 
			}
			OnResponseChanged(observedResponse, retries);
		}

		public override void Reset()
		{
			// Reset forces the 0x04 termination even for non-slave controllers.
			this.EnsureSslTermination(true);
		}

		/// <summary>
		/// Informs the controller that the end of the SSL link ( for Slave controllers ). This
		/// is to be called at the termination of the update process
		/// </summary>
		public void EnsureSslTermination()
		{
			this.EnsureSslTermination(false);
		}

		/// <summary>
		/// Informs the controller that the end of the SSL link ( for Slave controllers ). This
		/// is to be called at the termination of the update process
		/// </summary>
		/// <param name="force">When <code>true</code>, the termination is also sent if the controller is not a slave</param>
		public void EnsureSslTermination(bool force)
		{
			// Controller must be non-null; the 0x04 is sent to slaves, or to any controller when
			// force is true.
			if (this.Controller.IsSlave || force)
			{
				var response = this.SendCommand(0x04);
				this.CheckSslTerminationResponse(response, 0x04);
			}
		}
	}
}
