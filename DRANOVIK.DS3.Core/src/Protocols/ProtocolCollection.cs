using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Protocols
{
    /// <summary>
    /// A Generic collection of IProtocol objects.
    /// </summary>
    public class ProtocolCollection : BaseIdentifierCollection<IProtocol>
    {
    }
}
