namespace DRANOVIK.DS3.Core.Interfaces
{
    /// <summary>
    /// Marks a command to which the inverter sends no reply, so a connection does not wait for
    /// one.
    /// </summary>
    public interface INoResponseCommand : ICommand
    {
    }
}
