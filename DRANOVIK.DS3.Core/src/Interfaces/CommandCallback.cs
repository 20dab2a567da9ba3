/*
 * Delegate that receives the command it is invoked for and returns nothing.
 */
namespace DRANOVIK.DS3.Core.Interfaces
{
    public delegate void CommandCallback(ICommand command);
}
