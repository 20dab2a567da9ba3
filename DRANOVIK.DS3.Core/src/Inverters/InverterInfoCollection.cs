/*
 * Plain list of inverter info objects with no added behavior.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.Inverters
{
    public class InverterInfoCollection : List<IInverterInfo>
    {
        public InverterInfoCollection()
        {
        }
    }
}
