/*
 * Searches a port for an SI 3300 inverter. The port, protocol and configuration go to the shared
 * finder, and the result of its search is returned.
 */
#region Using Directives


using DRANOVIK.DS3.Core.Common;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Security;
using DRANOVIK.DS3.Protocols.Common;

using DRANOVIK.DS3.Core.Interfaces;
using DRANOVIK.DS3.Core.Protocols;

#endregion

namespace DRANOVIK.DS3.Inverters.SI3300
{
	public class SI3300Finder : InverterFinder
    {
        public SI3300Finder(IPort port, IProtocol protocol, ConfigurationValueCollection configuration)
            : base(port, protocol, configuration)
        {
        }

		/// <summary>
		/// Adds no checks or changes of its own. The identification goes straight to the base
		/// search, and the result is returned unchanged.
		/// </summary>
		public override IInverter FindInverter(InverterIdentification identification)
		{
            IInverter inverter = base.FindInverter(identification);

            return inverter;
		}
	}
}
