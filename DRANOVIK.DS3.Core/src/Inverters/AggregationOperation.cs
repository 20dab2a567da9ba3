/*
 * Names the ways to combine values: none, sum, average, minimum or maximum.
 */
namespace DRANOVIK.DS3.Core.Inverters
{
    public enum AggregationOperation
    {
        None = 0,
        Sum,
        Average,
        Min,
        Max
    }
}
