using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;

namespace DRANOVIK.DS3.Protocols.Common
{
	/// <summary>
	/// Downloads HEX files to the controllers of G4 inverters. It works as
	/// <see cref="MultiControllerFirmwareDownloader" />, but is made for an inverter family rather
	/// than for one inverter: the G4 protocols build it from an identification that carries only
	/// the variant the family's firmware images are made for.
	/// </summary>
	public class MultiControllerFirmwareDownloaderG4 : MultiControllerFirmwareDownloader
	{
		#region Public constructors

		/// <summary>
		/// Creates an uninitialized instance, as the protocols name it in InverterInfo.DownloaderType.
		/// </summary>
		public MultiControllerFirmwareDownloaderG4()
			: base()
		{
			ID = "hex_file_downloader_g4";
		}

		/// <summary>
		/// Creates an instance for the inverter family of an identification.
		/// </summary>
		/// <param name="identification">The identification of the family, at least its variant.</param>
		/// <param name="port">The port where the inverter is attached.</param>
		/// <param name="protocol">The protocol used to communicate with the inverter.</param>
		/// <param name="configuration">All key paramteres that controlls the download process</param>
		public MultiControllerFirmwareDownloaderG4(InverterIdentification identification, IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
			: base(null, port, protocol, configuration)
		{
			ID = "hex_file_downloader_g4";
			Identification = identification;
			// The bus address of the family's identification is the default target; the caller
			// sets Address to the inverter it updates.
			Address = identification.Address;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the identification of the inverter family the firmware is made for.
		/// </summary>
		public InverterIdentification Identification { get; protected set; }

		#endregion
	}
}
