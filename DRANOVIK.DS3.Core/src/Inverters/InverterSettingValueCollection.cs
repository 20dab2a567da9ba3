/*
 * List of setting values that can be searched by setting ID.
 */
using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.Inverters
{
    public class InverterSettingValueCollection : List<InverterSettingValue>
    {
        public InverterSettingValueCollection()
        {
        }

        public InverterSettingValueCollection(IEnumerable<InverterSettingValue> values)
            : base(values)
        {
        }

        public virtual InverterSettingValue FindBySettingID(string id)
        {
            // Returns the first value whose setting matches the ID by IsIDEqual, or null if none
            // does.
            return this.Find((InverterSettingValue v) => v.Setting.IsIDEqual(id));
        }
    }
}
