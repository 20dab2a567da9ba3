using DRANOVIK.DS3.Core.Protocols;
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Inverters
{
	/// <summary>
	/// A keyed collection of inverter types with no members of its own.
	/// </summary>
	public class InverterTypeCollection : BaseIdentifierCollection<IInverterType>
	{
	}
}
