/*
 * Declares what is recorded for one inverter: its title, identification and parent registration.
 * It also holds the interface and port IDs used to reach the inverter, its configuration and the
 * live inverter object. It can be serialized to and from XML and can connect or disconnect.
 */
using DRANOVIK.DS3.Core.Common;

using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Interfaces;

namespace DRANOVIK.DS3.Core.Inverters
{
    public interface IInverterRegistration: IXmlSerializable, IXmlDeserializable
    {
        #region Public Properties

        string Title { get; set; }

        InverterIdentification Identification { get; set; }

        IInverterRegistration Parent { get; set; }

        string InterfaceID { get; set; }

        string PortID { get; set; }

        ConfigurationValueCollection Configuration { get; set; }

        IInverter Inverter { get; set;}
        #endregion

        #region Public Methods

        void Connect();

        void Disconnect();

        #endregion

    } // interface IInverterRegistration
}
