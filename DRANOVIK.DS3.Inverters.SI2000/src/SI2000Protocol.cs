/*
 * Accepts only variant 0x09, returning no support for any other variant or a null identification,
 * and passes itself to each new SI2000Finder as its protocol.
 */
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Protocols.Common;
using System;

namespace DRANOVIK.DS3.Inverters.SI2000
{
  public class SI2000Protocol : GenericProtocol
  {
    public SI2000Protocol()
    {
      ID = "SOLIVIA 2.0 EU G3";
    }

    public override SupportIndication GetInverterSupport(IInterface inverterInterface, InverterIdentification inverter)
    {
      if (inverter == null)
        return SupportIndication.Not;
      // Unlike the inverter type, other variants get Not here instead of falling back to the base
      // check.
      switch (inverter.Variant)
      {
        case 0x09:
          return SupportIndication.Full;
        default:
          return SupportIndication.Not;
      }
    }

    public override IInverterFinder CreateFinder(IPort port, ConfigurationValueCollection configuration)
    {
      return new SI2000Finder(port, this, configuration);
    }

    protected override string BuildInverterFileName(IInverter inverter, string suffix)
    {
      // Any other variant throws NotSupportedException instead of getting a name.
      if (inverter.Identification.Variant == 0x09)
        return base.BuildInverterFileName(inverter, suffix);
      throw new NotSupportedException("Not able to build the inverter file name");
    }
  }
}
