/*
 * Pairs a variant number with two integer maximums, PMax and SMax.
 */
namespace DRANOVIK.DS3.Core.Inverters
{
    public struct InverterPower
    {
        public int Variant;
        public int PMax;
        public int SMax;

    }
}
