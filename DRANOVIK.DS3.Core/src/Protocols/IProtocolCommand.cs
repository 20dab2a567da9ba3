using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes the signature of a protocol communication command. This command is constructed by
    /// a protocol to serve a specific inverter command. Each protocol has its own kind of
    /// implementation how a command is structured to be used for inverter communication.
    /// </summary>
    public interface IProtocolCommand : ICommand
    {
        #region Properties

        /// <summary>
        /// The protocol that builds and sends this command.
        /// </summary>
        IProtocol Protocol { get; set; }

        /// <summary>
        /// The bus address of the target inverter.
        /// </summary>
        int AddressID { get; set; }

        /// <summary>
        /// Gets/sets the commadn ID of the inverter command.
        /// </summary>
        int CommandID { get; set; }

        /// <summary>
        /// Gets/sets the SubCommandID of the inverter command.
        /// </summary>
        int SubCommandID { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Convert the command data to and from the raw bytes sent over the line.
        /// </summary>
        byte[] SerializeCommandData();
        void DeserializeCommandData(byte[] bytes);

        #endregion

    }
}
