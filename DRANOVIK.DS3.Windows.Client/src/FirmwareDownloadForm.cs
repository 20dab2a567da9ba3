using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DRANOVIK.DS3.Core;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Updates;
using DRANOVIK.DS3.Windows.Client.Properties;

namespace DRANOVIK.DS3.Windows.Client
{
    /// <summary>
    /// Downloads a firmware to an inverter. The firmware updates are the firmware zips the update
    /// manager finds (a *.firmware.zip in the update directory holding update.xml, which names the
    /// update, and the image update.bin). The download runs through the firmware downloader of the
    /// inverter's protocol, on the controller chosen among those the protocol names; progress,
    /// result and errors are shown with the strings of FirmwareDownloadForm_resources.
    /// </summary>
    public partial class FirmwareDownloadForm : Form
    {
        private readonly IInverterRegistration registration;
        private IFirmwareDownloader downloader;
        private Stream firmwareData;

        /// <summary>
        /// The failure a downloader reported while it ran (it reports a failed step as a
        /// FirmwareDownloaderProtocolException, its message as sender), or null.
        /// </summary>
        private FirmwareAcknowledgmentResponse? failure;
        private string failureMessage;
        private FirmwareAcknowledgmentResponse lastResponse = FirmwareAcknowledgmentResponse.None;
        /// <summary>True when the download ended because its connection could not be used.</summary>
        private bool connectionFailed;

        /// <summary>
        /// Creates the form for the inverter of a registration; the registration may be connected
        /// or not.
        /// </summary>
        public FirmwareDownloadForm(IInverterRegistration registration)
        {
            InitializeComponent();
            this.registration = registration;

            if (registration != null && registration.Inverter != null)
            {
                this.LBL_InverterValue.Text = registration.Inverter.Type != null
                    ? registration.Inverter.Type.GetTitle(registration)
                    : registration.Title;
                InverterIdentification identification = registration.Identification ?? registration.Inverter.Identification;
                this.LBL_RevisionValue.Text = identification != null && identification.AcFirmwareRevision != null
                    ? identification.AcFirmwareRevision.ToString()
                    : "-";
            }
        }

        #region Properties

        /// <summary>
        /// A recovery download is meant for an inverter whose firmware does not run as it should:
        /// every firmware update found is offered, not only those made for the inverter's type.
        /// </summary>
        public bool IsRecovery { get; set; }

        /// <summary>
        /// The firmware updates the form offers, as read when it is shown.
        /// </summary>
        public FirmwareUpdateCollection Updates { get; private set; }

        /// <summary>
        /// Gets or sets the firmware update chosen.
        /// </summary>
        public FirmwareUpdate SelectedUpdate
        {
            get { return this.CB_Updates.SelectedItem is UpdateItem ? ((UpdateItem)this.CB_Updates.SelectedItem).Update : null; }
            set
            {
                foreach (UpdateItem item in this.CB_Updates.Items)
                {
                    if (item.Update == value)
                    {
                        this.CB_Updates.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the controller chosen; the controllers are those the protocol names for the
        /// inverter (GetInfo), which depend on the user's profile.
        /// </summary>
        public Controller SelectedController
        {
            get { return this.CB_Controllers.SelectedItem is ControllerItem ? ((ControllerItem)this.CB_Controllers.SelectedItem).Controller : null; }
        }

        /// <summary>
        /// True while a download runs.
        /// </summary>
        public bool IsDownloading { get; private set; }

        /// <summary>
        /// The result of the last download, null before one has ended.
        /// </summary>
        public AcFirmwareUpdateResponce? Result { get; private set; }

        /// <summary>
        /// Raised when a download has ended and its result has been shown.
        /// </summary>
        public event EventHandler DownloadCompleted;

        #endregion

        #region Preparation

        private void FirmwareDownloadForm_Shown(object sender, EventArgs e)
        {
            LoadUpdates();
        }

        /// <summary>
        /// Reads the firmware updates and the controllers; with no update to offer, says so and
        /// closes the form.
        /// </summary>
        public void LoadUpdates()
        {
            this.CB_Updates.Items.Clear();
            this.CB_Controllers.Items.Clear();

            if (this.registration == null || this.registration.Inverter == null)
            {
                this.LBL_Status.Text = "No inverter is selected.";
                UpdateControls();
                return;
            }

            FirmwareUpdateCollection found = new FirmwareUpdateCollection();
            try
            {
                found = Context.Get<IUpdateManager>().FindFirmwareUpdates();
            }
            catch (Exception ex)
            {
                // A damaged firmware zip stops the search; what it found so far is lost.
                this.registration.Inverter.Log.LogException(ex);
            }

            this.Updates = new FirmwareUpdateCollection();
            foreach (FirmwareUpdate update in found)
            {
                if (this.IsRecovery || IsUpdateForInverter(update, this.registration.Inverter))
                {
                    this.Updates.Add(update);
                    this.CB_Updates.Items.Add(new UpdateItem(update));
                }
            }

            List<Controller> controllers = GetControllers();
            if (controllers.Count == 0)
            {
                // A protocol that names no controllers downloads to the controller its frames
                // address; a controller downloader cannot run without one.
                controllers.Add(new Controller { Address = 0, Function = "Main controller", Name = string.Empty });
            }
            foreach (Controller controller in controllers)
            {
                this.CB_Controllers.Items.Add(new ControllerItem(controller));
            }
            if (this.CB_Controllers.Items.Count > 0)
            {
                // The last controller is the one every profile gets (the image of a G4 inverter,
                // the AC controller of the others).
                this.CB_Controllers.SelectedIndex = this.CB_Controllers.Items.Count - 1;
            }

            if (this.CB_Updates.Items.Count > 0)
            {
                // The first update made for the inverter is offered first, also in recovery.
                this.CB_Updates.SelectedIndex = Math.Max(0, this.Updates.FindIndex(update => IsUpdateForInverter(update, this.registration.Inverter)));
                this.LBL_Status.Text = string.Format("{0} firmware update(s) found.", this.CB_Updates.Items.Count);
                UpdateControls();
            }
            else
            {
                this.LBL_Status.Text = FirmwareDownloadForm_resources.FirmwareDownload_NoUpdateAvailable_Message;
                UpdateControls();
                ShowMessage(FirmwareDownloadForm_resources.FirmwareDownload_NoUpdateAvailable_Message,
                    FirmwareDownloadForm_resources.FirmwareDownload_NoUpdateAvailable_Caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// An update is for the inverter when the ID in its update.xml names the inverter's type:
        /// the type's ID, the name of one of its variants or the name the protocol gives it.
        /// </summary>
        public static bool IsUpdateForInverter(FirmwareUpdate update, IInverter inverter)
        {
            if (update == null || string.IsNullOrEmpty(update.ID) || inverter == null || inverter.Type == null)
            {
                return false;
            }

            List<string> names = new List<string> { inverter.Type.ID, inverter.Type.BaseInverterModel };
            if (inverter.Type.VariantNameAssignments != null)
            {
                names.AddRange(inverter.Type.VariantNameAssignments.Values);
            }
            IProtocol protocol = inverter.Protocol;
            if (protocol != null)
            {
                foreach (IInverterInfo info in protocol.GetInfo())
                {
                    names.Add(info.Name);
                }
            }
            return names.Exists(name => !string.IsNullOrEmpty(name) && string.Equals(name.Trim(), update.ID.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private List<Controller> GetControllers()
        {
            List<Controller> controllers = new List<Controller>();
            IProtocol protocol = GetProtocol();
            if (protocol != null)
            {
                foreach (IInverterInfo info in protocol.GetInfo())
                {
                    if (info.Controllers != null)
                    {
                        controllers.AddRange(info.Controllers);
                    }
                }
            }
            return controllers;
        }

        private IPort GetPort()
        {
            IInverter inverter = this.registration.Inverter;
            return inverter.Port ?? Context.Get<IInterfaceManager>().FindPort(this.registration.InterfaceID, this.registration.PortID);
        }

        private IProtocol GetProtocol()
        {
            IInverter inverter = this.registration.Inverter;
            if (inverter.Protocol != null)
            {
                return inverter.Protocol;
            }
            IPort port = GetPort();
            return port != null ? Context.Get<IProtocolManager>().FindBestProtocol(port.Interface, inverter) : null;
        }

        private void CB_Updates_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            bool ready = this.registration != null && this.registration.Inverter != null;
            this.CB_Updates.Enabled = ready && !this.IsDownloading && this.CB_Updates.Items.Count > 0;
            this.CB_Controllers.Enabled = ready && !this.IsDownloading && this.CB_Controllers.Items.Count > 1;
            this.B_Start.Enabled = ready && !this.IsDownloading && this.SelectedUpdate != null;
            this.B_Close.Text = this.IsDownloading ? "Abort" : "Close";
        }

        #endregion

        #region Download

        private void B_Start_Click(object sender, EventArgs e)
        {
            if (ShowMessage(FirmwareDownloadForm_resources.FirmwareDownload_Confirmation_Message,
                    FirmwareDownloadForm_resources.FirmwareDownload_Confirmation_Caption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                StartDownload();
            }
        }

        /// <summary>
        /// Starts the download of the chosen update to the chosen controller, without asking.
        /// Returns false when it cannot start; the reason has been shown then.
        /// </summary>
        public bool StartDownload()
        {
            FirmwareUpdate update = this.SelectedUpdate;
            if (this.IsDownloading || update == null || this.registration == null || this.registration.Inverter == null)
            {
                return false;
            }

            IInverter inverter = this.registration.Inverter;
            this.failure = null;
            this.failureMessage = null;
            this.lastResponse = FirmwareAcknowledgmentResponse.None;
            this.connectionFailed = false;
            this.Result = null;

            try
            {
                this.firmwareData = Context.Get<IUpdateManager>().GetFirmwareUpdateData(update);
                if (this.firmwareData == null)
                {
                    throw new FileNotFoundException("The firmware zip holds no image update.bin.", update.FileName);
                }

                IPort port = GetPort();
                IProtocol protocol = GetProtocol();

                // The downloader works with the inverter's configuration; the controller chosen
                // goes in as its internal address (0: the controller the frames address).
                ConfigurationValueCollection configuration = new ConfigurationValueCollection();
                ConfigurationValueCollection source = inverter.Configuration ?? this.registration.Configuration;
                if (source != null)
                {
                    foreach (ConfigurationValue value in source)
                    {
                        configuration.Add(new ConfigurationValue { ID = value.ID, Value = value.Value });
                    }
                }
                Controller controller = this.SelectedController;
                if (controller != null)
                {
                    configuration.RemoveByID("internalAddress");
                    configuration.Add("internalAddress", controller.Address.ToString());
                }

                this.downloader = protocol.CreateFirmwareUpdater(inverter, port, configuration);
                this.downloader.Update = update;
                this.downloader.FirmwareData = this.firmwareData;
                this.downloader.Controller = controller;
                this.downloader.Address = inverter.Identification.Address;
                this.downloader.ResponseChanged += new EventHandler<FirmwareDownloaderResponseEventArgs>(downloader_ResponseChanged);
                this.downloader.UpdateCompleted += new EventHandler(downloader_UpdateCompleted);
            }
            catch (Exception ex)
            {
                inverter.Log.LogException(ex);
                CloseFirmwareData();
                ShowResult(AcFirmwareUpdateResponce.UnknownResponceError, ex.Message, true);
                return false;
            }

            this.IsDownloading = true;
            this.PB_Progress.Value = 0;
            this.LBL_Status.Text = "Starting the download...";
            UpdateControls();
            Cursor = Cursors.AppStarting;
            this.TM_Progress.Start();
            this.downloader.UpdateFirmwareAsync(1);
            return true;
        }

        /// <summary>
        /// Interrupts a running download; the downloader then ends it and reports so.
        /// </summary>
        public void AbortDownload()
        {
            if (this.IsDownloading && this.downloader != null)
            {
                this.LBL_Status.Text = "Aborting the download...";
                this.downloader.IsInterupting = true;
            }
        }

        private void downloader_ResponseChanged(object sender, FirmwareDownloaderResponseEventArgs e)
        {
            // A failed step comes with the message of its exception as sender.
            if (sender is string)
            {
                this.failure = e.Response;
                this.failureMessage = (string)sender;
            }
            this.lastResponse = e.Response;
            BeginInvokeIfAlive(new MethodInvoker(ShowProgress));
        }

        private void downloader_UpdateCompleted(object sender, EventArgs e)
        {
            BeginInvokeIfAlive(new MethodInvoker(FinishDownload));
        }

        private void BeginInvokeIfAlive(MethodInvoker method)
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                BeginInvoke(method);
            }
        }

        private void TM_Progress_Tick(object sender, EventArgs e)
        {
            ShowProgress();
        }

        private void ShowProgress()
        {
            if (this.downloader == null || !this.IsDownloading)
            {
                return;
            }
            this.PB_Progress.Value = Math.Max(0, Math.Min(100, this.downloader.GetProgressPercentage()));
            this.LBL_Status.Text = DescribeResponse(this.lastResponse, this.PB_Progress.Value);
        }

        private static string DescribeResponse(FirmwareAcknowledgmentResponse response, int progress)
        {
            switch (response)
            {
                case FirmwareAcknowledgmentResponse.OpeningConnection:
                    return "Opening the connection to the controller...";
                case FirmwareAcknowledgmentResponse.LoadingFirmware:
                    return "Reading the firmware image...";
                case FirmwareAcknowledgmentResponse.InitializingDownload:
                    return "Preparing the controller for the download...";
                case FirmwareAcknowledgmentResponse.CheckingCompatibility:
                    return "Checking that the firmware fits the controller...";
                case FirmwareAcknowledgmentResponse.Finalizing:
                    return "Finishing the download...";
                case FirmwareAcknowledgmentResponse.None:
                case FirmwareAcknowledgmentResponse.StartingDownload:
                case FirmwareAcknowledgmentResponse.AcceptedUnfinished:
                    return string.Format("Downloading the firmware... {0} %", progress);
                default:
                    return string.Format("Downloading the firmware... {0} % ({1})", progress, response);
            }
        }

        /// <summary>
        /// Ends the download: works out the result, shows it and releases the downloader.
        /// </summary>
        private void FinishDownload()
        {
            if (!this.IsDownloading)
            {
                return;
            }
            this.TM_Progress.Stop();
            this.IsDownloading = false;
            Cursor = Cursors.Default;

            int progress = this.downloader.GetProgressPercentage();
            AcFirmwareUpdateResponce? result = DetermineResult(progress);

            try
            {
                this.downloader.Close();
            }
            catch (Exception ex)
            {
                this.registration.Inverter.Log.LogException(ex);
            }
            CloseFirmwareData();

            if (result == AcFirmwareUpdateResponce.OK)
            {
                this.PB_Progress.Value = 100;
            }
            if (result.HasValue)
            {
                ShowResult(result.Value, this.failureMessage, false);
            }
            else
            {
                // The download stopped before any data went out, without an answer to blame.
                ShowResult(AcFirmwareUpdateResponce.UnknownResponceError, this.failureMessage, true);
            }
            UpdateControls();

            if (DownloadCompleted != null)
            {
                DownloadCompleted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The AC download knows its result itself. The controller downloads report a failed
        /// step as it happens and else end at 100 %; one that ends earlier without saying why
        /// lost its connection, or (null) failed before it sent data, e.g. on an image it could
        /// not read.
        /// </summary>
        private AcFirmwareUpdateResponce? DetermineResult(int progress)
        {
            if (this.failure.HasValue)
            {
                switch (this.failure.Value)
                {
                    case FirmwareAcknowledgmentResponse.BadChecksum:
                        return AcFirmwareUpdateResponce.CrcError;
                    case FirmwareAcknowledgmentResponse.NoResponse:
                    case FirmwareAcknowledgmentResponse.TMERR:
                    case FirmwareAcknowledgmentResponse.TIMOERR:
                    case FirmwareAcknowledgmentResponse.NoCommunication:
                        return AcFirmwareUpdateResponce.NoResponceError;
                    case FirmwareAcknowledgmentResponse.InterruptedByUser:
                        return AcFirmwareUpdateResponce.InteruptedByUser;
                    default:
                        return AcFirmwareUpdateResponce.UnknownResponceError;
                }
            }

            AcFirmwareUpdateResponce result;
            try
            {
                result = this.downloader.GetResult();
            }
            catch (Exception)
            {
                // The AC download had no command yet: its connection did not open.
                this.connectionFailed = true;
                return AcFirmwareUpdateResponce.NoResponceError;
            }
            if (this.downloader.IsInterupting || this.downloader.Response == FirmwareAcknowledgmentResponse.InterruptedByUser)
            {
                return AcFirmwareUpdateResponce.InteruptedByUser;
            }
            if (result == AcFirmwareUpdateResponce.OK && progress < 100)
            {
                switch (this.lastResponse)
                {
                    case FirmwareAcknowledgmentResponse.LoadingFirmware:
                        return null;
                    case FirmwareAcknowledgmentResponse.None:
                    case FirmwareAcknowledgmentResponse.OpeningConnection:
                        this.connectionFailed = true;
                        return AcFirmwareUpdateResponce.NoResponceError;
                    default:
                        return AcFirmwareUpdateResponce.NoResponceError;
                }
            }
            return result;
        }

        /// <summary>
        /// Shows the result with its caption and message; an error the resources do not name is
        /// shown as the default error, with the detail given.
        /// </summary>
        private void ShowResult(AcFirmwareUpdateResponce result, string detail, bool beforeStart)
        {
            this.Result = result;
            string caption;
            string message;
            MessageBoxIcon icon = MessageBoxIcon.Error;

            switch (result)
            {
                case AcFirmwareUpdateResponce.OK:
                    caption = FirmwareDownloadForm_resources.FirmwareDownload_OK_Caption;
                    message = FirmwareDownloadForm_resources.FirmwareDownload_OK_Message;
                    icon = MessageBoxIcon.Information;
                    break;
                case AcFirmwareUpdateResponce.CrcError:
                    caption = FirmwareDownloadForm_resources.FirmwareDownload_CrcError_Caption;
                    message = FirmwareDownloadForm_resources.FirmwareDownload_CrcError_Message;
                    break;
                case AcFirmwareUpdateResponce.SigError:
                    caption = FirmwareDownloadForm_resources.FirmwareDownload_SigError_Caption;
                    message = FirmwareDownloadForm_resources.FirmwareDownload_SigError_Message;
                    break;
                case AcFirmwareUpdateResponce.NoResponceError:
                    // Without any answer the connection itself failed.
                    if (this.connectionFailed)
                    {
                        caption = FirmwareDownloadForm_resources.FirmwareDownload_CommunicationError_Caption;
                        message = FirmwareDownloadForm_resources.FirmwareDownload_CommunicationError_Message;
                    }
                    else
                    {
                        caption = FirmwareDownloadForm_resources.FirmwareDownload_NoResponceError_Caption;
                        message = FirmwareDownloadForm_resources.FirmwareDownload_NoResponceError_Message;
                    }
                    break;
                case AcFirmwareUpdateResponce.UnknownResponceError:
                    if (beforeStart)
                    {
                        caption = FirmwareDownloadForm_resources.FirmwareDownload_DefaultError_Caption;
                        message = FirmwareDownloadForm_resources.FirmwareDownload_DefaultError_Message;
                    }
                    else
                    {
                        caption = FirmwareDownloadForm_resources.FirmwareDownload_UnknownResponceError_Caption;
                        message = FirmwareDownloadForm_resources.FirmwareDownload_UnknownResponceError_Message;
                    }
                    break;
                case AcFirmwareUpdateResponce.InteruptedByUser:
                    this.LBL_Status.Text = "The download was aborted.";
                    return;
                default:
                    caption = FirmwareDownloadForm_resources.FirmwareDownload_DefaultError_Caption;
                    message = FirmwareDownloadForm_resources.FirmwareDownload_DefaultError_Message;
                    break;
            }

            this.LBL_Status.Text = message;
            if (!string.IsNullOrEmpty(detail))
            {
                message += Environment.NewLine + Environment.NewLine + detail;
            }
            ShowMessage(message, caption, MessageBoxButtons.OK, icon);
        }

        private void CloseFirmwareData()
        {
            if (this.firmwareData != null)
            {
                try
                {
                    this.firmwareData.Dispose();
                }
                catch (ObjectDisposedException)
                {
                }
                this.firmwareData = null;
            }
        }

        #endregion

        #region Closing

        private void B_Close_Click(object sender, EventArgs e)
        {
            if (this.IsDownloading)
            {
                AbortDownload();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// The form stays open while a download runs: the controller would be left with half a
        /// firmware.
        /// </summary>
        private void FirmwareDownloadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.IsDownloading)
            {
                e.Cancel = true;
                return;
            }
            if (this.Result == AcFirmwareUpdateResponce.OK)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Shows a message; a message box.
        /// </summary>
        protected virtual DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, text, caption, buttons, icon);
        }

        #endregion

        #region Items

        private sealed class UpdateItem
        {
            public UpdateItem(FirmwareUpdate update)
            {
                Update = update;
            }

            public FirmwareUpdate Update { get; private set; }

            public override string ToString()
            {
                return string.IsNullOrEmpty(Update.Title) ? Update.FileName : Update.Title;
            }
        }

        private sealed class ControllerItem
        {
            public ControllerItem(Controller controller)
            {
                Controller = controller;
            }

            public Controller Controller { get; private set; }

            public override string ToString()
            {
                string name = string.IsNullOrEmpty(Controller.Name) || Controller.Name == "???" ? string.Empty : " " + Controller.Name;
                return string.Format("{0}{1} (address {2}{3})", Controller.Function, name, Controller.Address, Controller.IsSlave ? ", slave" : string.Empty);
            }
        }

        #endregion
    }
}
