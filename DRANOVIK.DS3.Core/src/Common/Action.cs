/*
 * Declares a parameterless delegate that returns nothing; it is a separate type from
 * System.Action.
 */
namespace DRANOVIK.DS3.Core.Common
{
    public delegate void Action();
}
