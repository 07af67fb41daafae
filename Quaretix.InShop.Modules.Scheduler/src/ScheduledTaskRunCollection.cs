/*
 * Typed list view over a BasicCollection of ScheduledTaskRun objects. Reads go through the base
 * indexer with an "as" cast. Add and Insert forward to the base, while the indexer setter throws,
 * Remove returns false and IsReadOnly reports true. GetEnumerator yields items by index, and the
 * IEnumerator Current reads the item at the base RecNo cursor.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using System.Collections;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class ScheduledTaskRunCollection : BasicCollection, IList<ScheduledTaskRun>, IEnumerator<ScheduledTaskRun>
    {
        public ScheduledTaskRunCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner)
        {
        }

        public ScheduledTaskRunCollection(BasicCollection ParentCollection) : base(ParentCollection)
        {
        }

        #region IList<ScheduledTaskRun> Members

        /// <summary>
        /// This is a linear scan comparing items with ==, returning the first matching index or -1.
        /// Contains relies on it, so both take time proportional to Count.
        /// </summary>
        public int IndexOf(ScheduledTaskRun item)
        {
            int i = 0;
            while (i < Count)
            {
                if (this[i] == item)
                    return i;

                i++;
            }
            return -1;
        }

        /// <summary>
        /// The IList order (index, item) is swapped into the base Insert(item, index) order.
        /// </summary>
        public void Insert(int index, ScheduledTaskRun item)
        {
            Insert(item, index);
        }

        public new ScheduledTaskRun this[int index]
        {
            get
            {
                // The "as" cast yields null instead of throwing when the stored element is not a
                // ScheduledTaskRun.
                return base[index] as ScheduledTaskRun;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region ICollection<ScheduledTaskRun> Members

        public void Add(ScheduledTaskRun item)
        {
            base.Add(item);
        }

        public bool Contains(ScheduledTaskRun item)
        {
            return IndexOf(item) >= 0;
        }

        /// <summary>
        /// Copies all items into the array, starting at position arrayIndex.
        /// </summary>
        public void CopyTo(ScheduledTaskRun[] array, int arrayIndex)
        {
            // There is no bounds check. The array needs room for Count items from arrayIndex
            // onward, otherwise an IndexOutOfRangeException stops the copy part-way, leaving
            // earlier items already written.
            for (int i = 0; i < Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(ScheduledTaskRun item)
        {
            return false;
        }

        #endregion

        #region IEnumerable<ScheduledTaskRun> Members

        /// <summary>
        /// Returns a new enumerator with its own position, so enumerations do not interfere.
        /// </summary>
        public new IEnumerator<ScheduledTaskRun> GetEnumerator()
        {
            // Count is re-read on each step, so the loop follows the collection's size as it is at
            // that moment.
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        #endregion

        #region IEnumerator<ScheduledTaskRun> Members

        public ScheduledTaskRun Current
        {
            // The position comes from the base class RecNo cursor, so moving through this
            // enumerator depends on how the base advances RecNo.
            get { return this[RecNo]; }
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
