namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Enumerator of possible acknowledgments after a Digipart update request.
    /// </summary>
    public enum FirmwareAcknowledgmentResponse
    {
        /// <summary>
        /// Received acknowledgment RAACK.
        /// </summary>
        RAACK = 1,

        /// <summary>
        /// Received negative acknowledgment RNACK.
        /// </summary>
        RNACK,

        /// <summary>
        /// Closing Slave's Firmware COMMUNICATION.
        /// </summary>
        RCACK,

        /// <summary>
        /// TimeOut error. (cold boot)
        /// </summary>
        TMERR,

        /// <summary>
        /// CCACK received during upgrade
        /// </summary>
        CCACK,

        /// <summary>
        /// ICACK received during Opening Slave communication
        /// </summary>
        ICACK,

        /// <summary>
        /// There is a communication timeout between modules.
        /// </summary>
        TIMOERR,

        /// <summary>
        /// The DS3 detects an unexpected failure.
        /// </summary>
        InternalProtocolError,

        /// <summary>
        /// The DS3 detects an unexpected time out.
        /// </summary>
        InternalProtocolTimeOut,

        /// <summary>
        /// The Firmware download was aborted
        /// </summary>
        InteruptedByUser,

        /// <summary>
        /// Revision check error.
        /// </summary>
        RevisionCheckError,

        /// <summary>
        /// Revision variant error.
        /// </summary>
        RevisionCheckErrorVariant,

        /// <summary>
        /// Revision address error.
        /// </summary>
        RevisionCheckErrorAddress,

        /// <summary>
        /// Revision key error.
        /// </summary>
        RevisionCheckErrorKey,


        /// <summary>
        /// The DS3 is opening a port.
        /// </summary>
        OpenningPort,

        /// <summary>
        /// The DS3 is loading the firmware from file.
        /// </summary>
        LoadingFirmware,

        /// <summary>
        /// The DS3 is opening a connection with an inverter.
        /// </summary>
        OpeningConnection,

        /// <summary>
        /// The DS3 is initializing the downloading process.
        /// </summary>
        InitializingDownload,

        /// <summary>
        /// The DS3 is checking whether the firmware fits the inverter.
        /// </summary>
        CheckingCompatibility,

        /// <summary>
        /// The DS3 is starting the downloading protocol.
        /// </summary>
        StartingDownload,

        /// <summary>
        /// The slave download is succeeded just before a master startup.
        /// </summary>
        CloseSlaveCommunicationSucceeded,

        /// <summary>
        /// The operation is succeeded.
        /// </summary>
        Succeeded,

        /// <summary>
        /// In case of an unknown response, hence a timeout failure.
        /// </summary>
        UndefinedResponse,

        /// <summary>
        /// Just before startig the master communication.
        /// </summary>
        CheckingMasterCommunication,

        /// <summary>
        /// The flash memory is being erased.
        /// </summary>
        EraseFlash,

        /// <summary>
        /// There is no reaction from the boot loader (period).
        /// </summary>
        NoCommunication,
        /// <summary>
        /// No response observed yet.
        /// </summary>
        None = 0,
        /// <summary>
        /// Acknowledgments of the multi controller download: the command was not sent, a block
        /// was accepted and more are expected, the last block was accepted, or it was refused
        /// for an overrun, a wrong control byte, a wrong length or a wrong checksum.
        /// </summary>
        NotSent = 27,
        AcceptedUnfinished,
        AcceptedDone,
        OverrunError,
        BadControl,
        BadLength,
        BadChecksum,
        /// <summary>
        /// The download is being finished.
        /// </summary>
        Finalizing,
        // Names the downloaders use for the same responses.
        Accepted = RAACK, NoResponse = InternalProtocolTimeOut, WrongControl = RevisionCheckError,
        InterruptedByUser = InteruptedByUser, Interrupted = InteruptedByUser,
        LoadingFromImage = LoadingFirmware, GetController = OpeningConnection, Comparing = CheckingCompatibility,
        SyncingFirmware = InitializingDownload, SendingData = StartingDownload,
    }
}
