using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Common
{
    /// <summary>
    /// A string of a rack: the modules wired to one input.
    /// </summary>
    public class RackString : InverterGroup, IRackString
    {
    }
}
