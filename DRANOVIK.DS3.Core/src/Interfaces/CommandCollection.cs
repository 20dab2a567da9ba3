/*
 * Plain list of commands with no added behavior.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.Interfaces
{
    public class CommandCollection : List<ICommand>
    {
        public CommandCollection() : base()
        {
        }
    }
}
