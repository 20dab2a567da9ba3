/*
 * Plain list of ports with no added behavior.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.Interfaces
{
    public class PortCollection : List<IPort>
    {
        public PortCollection() : base()
        {
        }
    }
}
