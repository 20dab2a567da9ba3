/*
 * Lists connections and finds the first whose port name matches ignoring letter case; a null name
 * throws.
 */
using System.Collections.Generic;
namespace DRANOVIK.DS3.Interfaces.RS232
{
    /// <summary>
    /// Represents a RS232 collection.
    /// </summary>
    public class RS232ConnectionCollection : List<RS232Connection>
    {
        public virtual RS232Connection FindByName(string name)
        {
            name = name.ToLower();
            return Find(c => c.Port.Name.ToLower() == name);
        }
    }
}
