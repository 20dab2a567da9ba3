/*
 * Maps setting IDs to InverterSettingValue objects. It adds lookups that return null for a missing
 * ID, copy every value into a collection, or copy only the values flagged as updated.
 */
using System.Collections.Generic;

using DRANOVIK.DS3.Core.Common;

namespace DRANOVIK.DS3.Core.Inverters
{
    /// <summary>
    /// A dictionary of inverter setting values keyed by setting id.
    /// </summary>
    public class InverterSettingValueDictionary : Dictionary<string, InverterSettingValue>
    {
        public virtual InverterSettingValue FindBySettingID(string id)
        {
            // Checking ContainsKey first avoids the KeyNotFoundException the indexer throws for a
            // missing key; a null id still throws ArgumentNullException.
            if (ContainsKey(id))
            {
                return this[id];
            }
            return null;
        }

        public virtual InverterSettingValueCollection GetAll()
        {
            return new InverterSettingValueCollection(Values);
        }

        public virtual InverterSettingValueCollection GetUpdated()
        {
            // Collect the updated settings.
            InverterSettingValueCollection updatedValues = new InverterSettingValueCollection();
            // If the dictionary is empty or nothing is updated, the result is an empty collection,
            // never null.
            foreach (InverterSettingValue value in Values)
            {
                if (value.IsUpdated)
                {
                    updatedValues.Add(value);
                }
            }
            return updatedValues;
        }
    }
}
