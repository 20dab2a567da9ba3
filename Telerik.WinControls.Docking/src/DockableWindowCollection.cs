/*
 * Collection of IDockable windows that callers outside the assembly can only read and search;
 * adding and removing stay internal.
 */
namespace Telerik.WinControls.Docking
{
    using System;
    using System.Collections;

    public class DockableWindowCollection : ReadOnlyCollectionBase
    {
        public DockableWindowCollection()
        {
        }

        /// <summary>
        /// Copies every entry of the source list as it is; entries are only cast to IDockable when
        /// read through the indexer.
        /// </summary>
        public DockableWindowCollection(IList sourceList)
        {
            this.InnerList.AddRange(sourceList);
        }

        public IDockable this[int index]
        {
            get
            {
                return (IDockable)this.InnerList[index];
            }
        }

        public int IndexOf(IDockable window)
        {
            return this.InnerList.IndexOf(window);
        }

        public bool Contains(IDockable window)
        {
            return this.InnerList.Contains(window);
        }

        /// <summary>
        /// Returns the index at which the window was appended.
        /// </summary>
        internal int Add(IDockable window)
        {
            return this.InnerList.Add(window);
        }

        internal void RemoveAt(int index)
        {
            this.InnerList.RemoveAt(index);
        }

        internal void AddRange(IDockable[] window)
        {
            for (int i = 0; i < window.Length; i++)
            {
                this.Add(window[i]);
            }
        }

        /// <summary>
        /// Copies the other collection's windows one by one in index order.
        /// </summary>
        internal void AddRange(DockableWindowCollection value)
        {
            for (int i = 0; i < value.Count; i++)
            {
                this.Add(value[i]);
            }
        }
    }
}
