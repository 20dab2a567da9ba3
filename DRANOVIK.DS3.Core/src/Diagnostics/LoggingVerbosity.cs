/*
 * Three levels of logging detail: none, head only, or all.
 */
namespace DRANOVIK.DS3.Core.Diagnostics
{
    public enum LoggingVerbosity
    {
        None = 0,
        Head = 1,
        All = 2
    }
}
