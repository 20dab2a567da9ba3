namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// The back plane of a rack string, shown with the strings in the configuration tree.
    /// </summary>
    public interface IBackPlane : IInverterGroup
    {
    }
}
