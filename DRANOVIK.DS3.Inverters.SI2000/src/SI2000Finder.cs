/*
 * Adds no behaviour of its own: the constructor passes the port, protocol and configuration
 * straight to the InverterFinder base.
 */
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.SI2000
{
  public class SI2000Finder: InverterFinder
  {
    public SI2000Finder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration) 
      : base(port, protocol, configuration)
    {
    }
  }
}
