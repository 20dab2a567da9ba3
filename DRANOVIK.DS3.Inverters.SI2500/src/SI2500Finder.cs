/*
 * A finder for this model that adds no behaviour of its own: it hands the port, protocol and
 * configuration values straight to InverterFinder, and SI2500Protocol.CreateFinder creates it.
 */
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.SI2500
{
    public class SI2500Finder : InverterFinder
    {
        public SI2500Finder(IPort port, IProtocol protocol, ConfigurationValueCollection configurationValues)
            : base(port, protocol, configurationValues) 
        { 
        }
    }
}
