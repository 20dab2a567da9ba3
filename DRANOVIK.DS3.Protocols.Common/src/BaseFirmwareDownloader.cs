using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Updates;
using DRANOVIK.DS3.Core.Common;

using System.ComponentModel;
using System.IO;
using System;
using System.Threading;

namespace DRANOVIK.DS3.Protocols.Common
{
	/// <summary>
	/// Implements the common operations for a firmware updater.
	/// </summary>
	abstract public class BaseFirmwareDownloader: BaseIdentifier, IFirmwareDownloader, ILoggable
	{
		#region Private Events
		/// <summary>
		/// Backing field for UpdateCompleted; the accessors below swap it with CompareExchange so
		/// subscriptions from several threads are not lost.
		/// </summary>
		private event EventHandler	    updateCompleted;
		private Log						log;
		#endregion
		
		#region Private Abstracts
		abstract protected void	    UpdateFirmwareInternally();
		abstract public		int	    GetProgressPercentage();
		abstract public		AcFirmwareUpdateResponce GetResult();
		abstract public		void    Close();
		#endregion

		/// <summary>
		/// Starts as Accepted, so a first OnResponseChanged(Accepted) raises no event; only a
		/// change from this remembered value is reported.
		/// </summary>
		private FirmwareAcknowledgmentResponse lastResponse = FirmwareAcknowledgmentResponse.Accepted;

		
		#region Constructors
		/// <summary>
		/// Creates an uninitialized instance of HexDownloader.
		/// </summary>
		public BaseFirmwareDownloader()
		{
			// Placeholder ID for instances built without an inverter; derived classes overwrite it
			// in their own constructors.
			ID = "undefined_updater";
		}
		/// <summary>
		/// Creates an instance of HexDownloader.
		/// </summary>
		/// <param name="inverter">The inverter with the firmware that needs to be updated.</param>
		/// <param name="port">The port where the inverter is attached.</param>
		/// <param name="protocol">The protocol used to communicate with the inverter.</param>
		/// <param name="configuration">All key paramteres that controlls the download process</param>
		public BaseFirmwareDownloader(IInverter inverter, IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
		{
			Inverter		=	inverter;
			Port			=	port;
			Protocol		=	protocol;
			Configuration	=	configuration;
		}
		#endregion

		#region Events
		/// <summary>
		/// Event rised when the update is completed for all controllers on the inverter.
		/// </summary>
		public event EventHandler UpdateCompleted
		{
			add
			{
				// Lock-free add: combine onto a snapshot and retry until no other thread replaced
				// the field in between.
				System.EventHandler handler = updateCompleted;
				System.EventHandler compareValue;
				do
				{
					compareValue = handler;
					System.EventHandler newValue = (System.EventHandler) Delegate.Combine(compareValue, value);
					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref updateCompleted, newValue, compareValue);
				}
				while (handler != compareValue);
			}
			remove
			{	
				// Lock-free remove, same retry pattern as add; removing a handler that was never
				// added leaves the list unchanged.
				System.EventHandler handler = updateCompleted;
				System.EventHandler compareValue;
				do
				{
					compareValue = handler;
					System.EventHandler newValue = (System.EventHandler) Delegate.Remove(compareValue, value);
					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref updateCompleted, newValue, compareValue);
				}
				while (handler != compareValue);
			}
		}
		//After update completed, the updte completes event is called
		protected virtual void	OnUpdateCompleted(EventArgs e)
		{	
			// The field is read once into a local, so a handler removed on another thread cannot
			// leave a null delegate to invoke.
			EventHandler handler = updateCompleted;
			if(handler != null)
				handler(this, e);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the Inverter over witch this object operates.
		/// </summary>
		public IInverter Inverter { get; protected set; }
		/// <summary>
		/// Gets the port used to communicate with the Inverter.
		/// </summary>
		public IPort Port { get; protected set; }
		/// <summary>
		/// Gets all key paramteres that controlls the download process
		/// </summary>
		public ConfigurationValueCollection	Configuration { get; set; }
		/// <summary>
		/// Gets the protocol used to communicate with the Inverter.
		/// </summary>
		public IProtocol Protocol { get; protected set; }
		/// <summary>
		/// Gets or sets the FirmwareUpdate object that represents the firmware that needs to be updated.
		/// </summary>
		public FirmwareUpdate Update { get; set; }
		/// <summary>
		/// Stream with Hex file that needs to be updates.
		/// </summary>
		public Stream FirmwareData { get; set;}
		/// <summary>
		/// Gets the log of this object.
		/// </summary>
		public Log Log
		{
			get 
			{
				// Created on first use; two threads reading Log at once may each create a Log, and
				// one is dropped.
				if (log == null)
					log = new Log(this); 
				return log;
			}
		}
		/// <summary>
		/// Nr of retries needed to update the firmware
		/// </summary>
		public int RetriesToDo { get; set;}
		/// <summary>
		/// Counts retries already spent; it is never reset here, so it keeps growing across runs of
		/// the same instance.
		/// </summary>
		public int RetriesDone { get; set;}

		#endregion

		#region Public Methods

		/// <summary>
		/// Waits asynchronously for specified time interval
		/// </summary>
		/// <param name="seconds">The number of seconds to wait</param>
		public virtual void WaitAsync (int seconds)
		{
			// Set before the worker starts so callers polling IsWaiting see true at once; the
			// worker clears it when the sleep ends.
			IsWaiting = true;
			BackgroundWorker bw = new BackgroundWorker ();
			bw.DoWork += new DoWorkEventHandler(WaitingInternally);
			bw.RunWorkerAsync (seconds);
		}
		/// <summary>
		/// Waits asynchronously for specified time interval.
		/// </summary>
		/// <param name="sender">The background worker.</param>
		/// <param name="e">Arguments holding the number of seconds to wait.</param>
		private void WaitingInternally(object sender, DoWorkEventArgs e)
		{
			WaitingInternally(e.Argument);
		}
		/// <summary>
		/// Waits asynchronously for specified time interval.
		/// </summary>
		/// <param name="seconds">The number of seconds to wait.</param>
		private void WaitingInternally(object seconds )
		{
			// Converts seconds to milliseconds, for example 5 becomes 5000; the argument must be a
			// boxed int or the cast throws.
			int secondsToWait = (int)seconds*1000;
			Thread.Sleep( secondsToWait );
			IsWaiting = false;
		}

		/// <summary>
		/// Updates the firmware on all the controllers, with given retries.
		/// </summary>
		/// <param name="retries">Number of retries before finaly error.</param>
		public virtual void UpdateFirmwareAsync(int retries)
		{
			// Stored for the catch-all handler in the derived class, which re-runs the update once
			// per remaining retry.
			RetriesToDo = retries;
			UpdateFirmwareAsync();
		}


		/// <summary>
		/// Updates the firmware on all the controllers, with 0 retries.
		/// </summary>
		public virtual void UpdateFirmwareAsync()
		{
			// Both flags are set on the calling thread before the worker starts, so a caller
			// checking IsUpdating right after this call sees true.
			IsUpdating = true;
			IsInterupting = false;
			Thread updateThread;
			updateThread = new Thread(new ThreadStart(UpdateFirmwareInternally));
			updateThread.Name = "InverterFirmwareUpdater.UpdateFirmwareAsync";
			// Copies the caller's cultures so messages and formatting on the worker thread match
			// the UI thread.
			updateThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			updateThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			updateThread.Start();
		}
		#endregion

	


		#region Properties

		/// <summary>
		/// Gets or sets the Controller over witch this object operates.
		/// </summary>
		public Controller Controller { get; set; }

		/// <summary>
		/// Gets or sets the CommandState (state of the last command handling).
		/// </summary>
		public CommandState CommandState 
		{ 
			get; set;}

		/// <summary>
		/// Gets or sets the Response (state of the last executed command - ex. failure, success etc.).
		/// </summary>
		public FirmwareAcknowledgmentResponse Response { get; protected set; }

		/// <summary>
		/// Gets or sets the response message.
		/// </summary>
		public string ResponseMessage { get; protected set; }

		/// <summary>
		/// Gets or sets the address of controler that needs to be updated.
		/// </summary>
		public int Address { get; set; }


		/// <summary>
		/// Set when the first block goes out and cleared after all data is sent.
		/// </summary>
		public bool HasStarted { get; set;}

		/// <summary>
		/// Checks whether update process is waiting or not.
		/// </summary>
		public bool IsWaiting { get; protected set; }

		/// <summary>
		/// Checks whether update process is still ongoing.
		/// </summary>
		public bool IsUpdating { get; protected set; }

		/// <summary>
		/// Infers whether update process is suspended or not.
		/// </summary>
		virtual public bool IsPausing { get; set; }

		/// <summary>
		/// Infers whether update process has to stop/was stopped upon the user's request.
		/// </summary>
		virtual public bool IsInterupting{ get; set; }

		#endregion
		#region Public Methods

		/// <summary>
		/// Does nothing here; the derived class overrides it to end the bootloader session.
		/// </summary>
		public virtual void Reset(){}

		#region ResponseChanged Event Logic

		private event System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs> fw_downloader_ResponseChanged;

		/// <summary>
		/// Event fired when something occurs 
		/// </summary>
		public virtual event EventHandler<FirmwareDownloaderResponseEventArgs> ResponseChanged
		{
			add
			{
				System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs> handler = fw_downloader_ResponseChanged;
				System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs> compareValue;
				do
				{
					compareValue = handler;
					System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs> newValue = (System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs>) Delegate.Combine(compareValue, value);
					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs>>(ref fw_downloader_ResponseChanged, newValue, compareValue);
				}
				while (handler != compareValue);
			}
			remove
			{	
				System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs> handler = fw_downloader_ResponseChanged;
				System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs> compareValue;
				do
				{
					compareValue = handler;
					System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs> newValue = (System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs> )Delegate.Remove(compareValue, value);
					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler<DRANOVIK.DS3.Core.Protocols.FirmwareDownloaderResponseEventArgs>>(ref fw_downloader_ResponseChanged, newValue, compareValue);
				}
				while (handler != compareValue);
			}
		}

		protected void OnResponseChanged(FirmwareAcknowledgmentResponse response)
		{
			OnResponseChanged(response, 0);
		}

		protected void OnResponseChanged(FirmwareAcknowledgmentResponse response, int retry)
		{
			// Raises the event only when the status differs from the last one, so repeated
			// identical statuses during retries are reported once; lastResponse is updated even
			// with no subscribers.
			EventHandler<FirmwareDownloaderResponseEventArgs> handler = fw_downloader_ResponseChanged;
			if ((handler != null) && (lastResponse != response))
				handler(this, new FirmwareDownloaderResponseEventArgs { Response = response, Retry = retry });

			lastResponse = response;
		}

		protected void OnResponseChanged(FirmwareDownloaderProtocolException ex)
		{
			OnResponseChanged(ex, 0);
		}

		/// <summary>
		/// Always raises, without the change check, and passes the exception message as sender
		/// instead of this object.
		/// </summary>
		protected void OnResponseChanged(FirmwareDownloaderProtocolException ex, int retry)
		{
			EventHandler<FirmwareDownloaderResponseEventArgs> handler = fw_downloader_ResponseChanged;
			if (handler != null)
				handler(ex.Message, new FirmwareDownloaderResponseEventArgs { Response = ex.Response, Retry = retry });
		}

		#endregion
		#endregion
	}
}
