namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// A string of a rack: a group of the modules that are wired to one input.
    /// </summary>
    public interface IRackString : IInverterGroup
    {
    }
}
