using System.Collections.Generic;

namespace DRANOVIK.DS3.Core.Common
{
    /// <summary>
    /// A list of identified items that can be searched by ID. It is a List, so the module loader
    /// can fill it.
    /// </summary>
    public class BaseIdentifierCollection<T> : List<T> where T : IIdentifier
    {
        #region Methods

        /// <summary>
        /// Returns the first item whose ID is exactly equal, or the default (null) when none is.
        /// </summary>
        public virtual T FindByID(string id)
        {
            return this.Find(item => item.IsIDEqual(id));
        }

        public virtual bool ContainsID(string id)
        {
            return this.Exists(item => item.IsIDEqual(id));
        }

        /// <summary>
        /// Removes the first item with that ID; an unknown ID is ignored.
        /// </summary>
        public virtual void RemoveByID(string id)
        {
            int index = this.FindIndex(item => item.IsIDEqual(id));
            if (index >= 0)
            {
                this.RemoveAt(index);
            }
        }

        /// <summary>
        /// Puts the item in the place of the first item with the same ID; when there is none,
        /// nothing changes.
        /// </summary>
        public virtual void ReplaceByID(T item)
        {
            int index = this.FindIndex(i => i.IsIDEqual(item.ID));
            if (index >= 0)
            {
                this[index] = item;
            }
        }

        #endregion
    }
}
