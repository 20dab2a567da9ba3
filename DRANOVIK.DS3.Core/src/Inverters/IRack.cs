/*
 * Declares an inverter group that maps an address to rack and module numbers and addresses, and
 * tells backplane and phase addresses apart.
 */
namespace DRANOVIK.DS3.Core.Inverters
{
    public interface IRack: IInverterGroup, IInverter
    {
        int GetRackNumber(int address);
        int GetRackAddress(int address);
        int GetModuleNumber(int address);
        int GetModuleAddress(int address);
        bool IsBackPlane(int address);
        bool IsPhase(int address);

    }
}
