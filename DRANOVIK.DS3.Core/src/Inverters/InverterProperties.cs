/*
 * Holds MPPT and phase counts plus a list of InverterPower entries; the list is null until it is
 * assigned.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Holds inverter properties
    /// </summary>
    public struct InverterProperties
    {
        public int NumberOfMppt;
        public int NumberOfPhases;
        public List<InverterPower> Power;
    }
}
