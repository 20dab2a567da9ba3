using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Protocols.Common;

namespace DRANOVIK.DS3.Inverters.Common
{
    /// <summary>
    /// A rack of inverter modules on one bus, addressed in blocks of four: a module at each
    /// multiple of four, its three phases at the module address plus 0, 1 and 2, and the back
    /// plane at plus 3. A rack takes nine such blocks, 36 addresses.
    /// </summary>
    public class Rack : InverterGroup, IRack
    {
        /// <summary>The addresses of one module block and of one rack.</summary>
        public const int ModuleAddresses = 4;
        public const int RackAddresses = 36;

        /// <summary>The zero based number of the rack an address is in.</summary>
        public int GetRackNumber(int address)
        {
            return address / RackAddresses;
        }

        /// <summary>The first address of the rack an address is in.</summary>
        public int GetRackAddress(int address)
        {
            return GetRackNumber(address) * RackAddresses;
        }

        /// <summary>The zero based number, within its rack, of the module an address is in.</summary>
        public int GetModuleNumber(int address)
        {
            return (address % RackAddresses) / ModuleAddresses;
        }

        /// <summary>The address of the module an address is in.</summary>
        public int GetModuleAddress(int address)
        {
            return address - address % ModuleAddresses;
        }

        /// <summary>True for the fourth address of a module block.</summary>
        public bool IsBackPlane(int address)
        {
            return address % ModuleAddresses == ModuleAddresses - 1;
        }

        /// <summary>True for the first three addresses of a module block.</summary>
        public bool IsPhase(int address)
        {
            return !IsBackPlane(address);
        }
    }
}
