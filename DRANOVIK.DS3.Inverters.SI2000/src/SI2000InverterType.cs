/*
 * Describes the inverter model: it marks error logs, grid selection and self-test as available,
 * reports full support for variant 0x09 and builds file names only for that variant.
 */
using System;
using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Inverters.Common;

namespace DRANOVIK.DS3.Inverters.SI2000
{
  public class SI2000InverterType : BaseInverterType
  {
    public SI2000InverterType()
    {
      ID = "SOLIVIA 2.0 EU G3";
      HasErrorLogs = true;
      HasGridSelection = true;
      IsSelftestCapable = true;
    }

    public override SupportIndication GetInverterSupport(InverterIdentification identification)
    {
      // Overwrites the constructor's self-test flag on every support check, so after a check it is
      // true only when Type is 0x04.
      IsSelftestCapable = identification.Type == 0x04;
      switch (identification.Variant)
      {
        case 0x09:
          return SupportIndication.Full;
      }
      return base.GetInverterSupport(identification);
    }

    protected override string BuildInverterFileName(IInverter inverter, string suffix)
    {
      if (inverter.Identification.Variant == 0x09)
        return base.BuildInverterFileName(inverter, suffix);
      throw new NotSupportedException("Not able to build the inverter file name");
    }

  }
}
