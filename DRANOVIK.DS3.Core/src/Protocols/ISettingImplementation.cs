using System;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// Describes the implementation details of an inverter setting.
    /// </summary>
    public interface ISettingImplementation : IIdentifier, IXmlDeserializable
    {
        /// <summary>
        /// Creates a read command.
        /// </summary>
        ISettingCommand CreateReadCommand();

        /// <summary>
        /// Creates a write command.
        /// </summary>
        ISettingCommand CreateWriteCommand();

        #region Public Properties

        /// <summary>
        /// Commands share a CommandID and differ by sub-command for reading and writing.
        /// </summary>
        int CommandID { get; set; }

        int ReadSubCommandID { get; set; }

        int WriteSubCommandID { get; set; }

        /// <summary>
        /// The type of the command created, and its size.
        /// </summary>
        Type CommandType { get; set; }

        int CommandSize { get; set; }

        /// <summary>
        /// Actions applied to the value on the way in or out.
        /// </summary>
        CommandActionCollection Actions { get; set; }

        #endregion
    }
}
