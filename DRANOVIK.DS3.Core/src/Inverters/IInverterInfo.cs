using System.Collections.Generic;

using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Describes all of the information needed to discover and engage in communications with an inverter.
    /// </summary>
    public interface IInverterInfo
    {
        /// <summary>
        /// Gets/sets the name of the inverter.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets/sets the protocol type.
        /// </summary>
        IProtocol Protocol { get; set; }

        /// <summary>
        /// Gets the chip controllers supported by the inverter.
        /// </summary>
        List<Controller> Controllers { get; set; }

        /// <summary>
        /// The downloader type used to update the slave firmware of an inverter.
        /// </summary>
        IFirmwareDownloader DownloaderType { get; set; }

        /// <summary>
        /// Expresses the sorting order of the inverters in the tree.
        /// </summary>
        int SortOrder { get; set; }



    }
}
