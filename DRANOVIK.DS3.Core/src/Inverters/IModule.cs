namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// A module of a rack: a group of the inverters of its phases, shown side by side.
    /// </summary>
    public interface IModule : IInverterGroup
    {
    }
}
