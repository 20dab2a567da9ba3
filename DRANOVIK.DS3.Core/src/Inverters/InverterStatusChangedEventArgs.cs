using System;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// Event data of IInverter.StatusChanged. It carries nothing: the new status is read from the
    /// inverter.
    /// </summary>
    public class InverterStatusChangedEventArgs : EventArgs
    {
    }
}
