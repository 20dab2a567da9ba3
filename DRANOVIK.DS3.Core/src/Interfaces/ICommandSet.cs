/*
 * Declares a command that also holds a collection of commands, readable through Commands.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Diagnostics;



namespace DRANOVIK.DS3.Core.Interfaces
{
    /// <summary>
    /// ICommand already brings in ILoggable, IStreamWriter and IStreamReader, so listing them again
    /// adds no members.
    /// </summary>
    public interface ICommandSet : ICommand, ILoggable, IStreamWriter, IStreamReader
    {
        #region Public Properties

        /// <summary>
        /// Gets/sets the collection of commands.
        /// </summary>
        CommandCollection Commands { get; }

        #endregion

        #region Public Methods

        #endregion
    }
}
