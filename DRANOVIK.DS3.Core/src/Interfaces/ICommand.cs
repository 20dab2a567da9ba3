using System;

using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;
using DRANOVIK.DS3.Core.Inverters;




namespace DRANOVIK.DS3.Core.Interfaces
{
    /// <summary>
    /// Describes the signature for a command.
    /// </summary>
    public interface ICommand : ILoggable, IStreamWriter, IStreamReader
    {
        /// <summary>
        /// The inverter this command is sent to.
        /// </summary>
        IInverter Inverter { get; set; }

        ConfigurationValueCollection Configuration { get; set; }

        /// <summary>
        /// How long to wait for a response before the command counts as timed out.
        /// </summary>
        TimeSpan Timeout { get; set; }

        /// <summary>
        /// Gets/Sets the current state of the command.
        /// </summary>
        CommandState State { get; }

        /// <summary>
        /// Sets the CommandState.
        /// Note: This method does nothing more than setting the state. The response date from the operation is still there.
        /// It's up to the inheriting class to clear the response data.
        /// </summary>
        /// <param name="state"></param>
        void SetState(CommandState state);
    }
}
