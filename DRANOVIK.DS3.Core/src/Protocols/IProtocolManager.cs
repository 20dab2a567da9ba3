using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes the signature of a protocol manager instance. It manages the protocols supported
    /// by the application.
    /// </summary>
    public interface IProtocolManager
    {
        #region Public Methods

        /// <summary>
        /// Loads all registered protocols supported by the application.
        /// </summary>
        ProtocolCollection LoadProtocols();

        /// <summary>
        /// Locates the best optimal protocol for a given inverter interface and an inverter instance.
        /// </summary>
        /// <param name="inverterInterface">The inverter interface to look for supporting protocols.</param>
        /// <param name="inverter">The inverter instance to look for supporting protocols.</param>
        IProtocol FindBestProtocol(IInterface inverterInterface, IInverter inverter);

        /// <summary>
        /// Locates the best optimal protocol for a given inverter interface and an inverter identification instance.
        /// </summary>
        /// <param name="inverterInterface">The inverter interface to look for supporting protocols.</param>
        /// <param name="inverter">The inverter identification instance to look for supporting protocols.</param>
        IProtocol FindBestProtocol(IInterface inverterInterface, InverterIdentification inverter);

        /// <summary>
        /// Locates the generic protocol for a given inverter interface.
        /// </summary>
        /// <param name="inverterInterface">The inverter interface to look for supporting protocols.</param>
        IProtocol FindGenericProtocol(IInterface inverterInterface);

        /// <summary>
        /// Reads a batch of operations for an inverter type from a file.
        /// </summary>
        BatchOperation LoadBatchOperationFromFile(string fileName, IInverterType type);

        /// <summary>
        /// Runs the batch operations.
        /// </summary>
        void PerformBatchOperation(BatchOperation batch);

        /// <summary>
        /// Looks up the setting implementation for an inverter by setting id.
        /// </summary>
        ISettingImplementation GetSettingImplementation(IInverter inverter, string id);

        #endregion
    }
}
