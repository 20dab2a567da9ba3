using System.Collections.Generic;
using System.Windows.Forms;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Core.Inverters
{
	/// <summary>
	/// Holds the name, protocol, controllers and downloader of one inverter type. The controllers
	/// list always starts empty, never null.
	/// </summary>
	public class InverterInfo : IInverterInfo
	{

        #region Constructors (1)

        public InverterInfo()
        {
            Controllers = new List<Controller>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that Controllers is set before the name.
        /// </summary>
        public InverterInfo(string name)
            : this()
        {
            Name = name;
        } 

        #endregion Constructors

        #region Properties (6)

        public string Name { get; set; }

        public IProtocol Protocol { get; set; }

        public List<Controller> Controllers { get; set; }

        public IFirmwareDownloader DownloaderType { get; set; }

        public int SortOrder { get; set; }

        #endregion Properties


	}
}
