using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Common
{
    /// <summary>
    /// A module of a rack: the inverters of its three phases, shown side by side.
    /// </summary>
    public class Module : InverterGroup, IModule
    {
    }
}
