using System;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Interfaces
{
    /// <summary>
    /// Describes the signature for a connection instance, which is placed between inverter
    /// instances and interface instances.
    /// </summary>
    public interface IConnection : IDisposable
    {
        #region Public Properties

        /// <summary>
        /// Indicates the communication line has been opened for communication.
        /// </summary>
        bool IsOpen { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the communication line.
        /// </summary>
        /// <returns>True when the communication line has openned otherwise false.</returns>
        bool Open();

        /// <summary>
        /// Closes the communication line.
        /// </summary>
        /// <returns>True when the communication has closed, otherwise false.</returns>
        bool Close();

        /// <summary>
        /// Executes a command.
        /// </summary>
        /// <param name="command">The command instance to execute.</param>
        /// <returns>True when the command completes succesfull, otherwise false.</returns>
        bool ExecuteCommand(ICommand command);

        /// <summary>
        /// Discards old, unwaited received data.
        /// </summary>
        /// <returns>The amount of bytes discarded.</returns>
        int DiscardReadBuffer();

        /// <summary>
        /// The inverter currently associated with this connection.
        /// </summary>
        IInverter Inverter { get; set; }

        #endregion
    }
}
