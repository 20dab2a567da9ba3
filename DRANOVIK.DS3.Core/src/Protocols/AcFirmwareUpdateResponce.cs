namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes the possible responces from an AC update request.
    /// </summary>
    public enum AcFirmwareUpdateResponce
    {
        /// <summary>
        /// The AC Firmware update succeeded.
        /// </summary>
        OK = 0,

        /// <summary>
        /// The CRC of the firmware update failed.
        /// </summary>
        CrcError,

        /// <summary>
        /// The singature of the firmware update failed.
        /// </summary>
        SigError,

        /// <summary>
        /// The inverter did not respond.
        /// </summary>
        NoResponceError,

        /// <summary>
        /// The inverter responded with an unknown responce.
        /// </summary>
        UnknownResponceError,

        /// <summary>
        /// The AC update was terminated by the user before its completion.
        /// </summary>
        InteruptedByUser,
        /// <summary>
        /// Same as OK.
        /// </summary>
        Success = OK
    }
}
