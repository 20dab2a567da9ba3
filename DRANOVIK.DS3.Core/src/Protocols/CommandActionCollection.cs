/*
 * Runs a chain of actions in list order, passing each action's result on as the next action's
 * input. It returns the last result, or the input unchanged when the list is empty.
 */
using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Protocols
{
    public class CommandActionCollection : BaseIdentifierCollection<ICommandAction>
    {
        public virtual object Perform(object value, CommandActionDirection direction)
        {
            ForEach(
                (ICommandAction a) =>
                {
                    value = a.Perform(value, direction);
                }
            );
            return value;
        }
    }
}
