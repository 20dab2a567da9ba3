/*
 * Plain list of interfaces with no added behavior.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.Interfaces
{
    public class InterfaceCollection : List<IInterface>
    {
        public InterfaceCollection() : base()
        {
        }
    }
}
