/*
 * A plain list of ZCG tag values behind YNH. Lookups are linear, and items are matched by
 * reference.
 */
namespace A {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class YCG : YNH, ICollection, IEnumerable
    {
        private List<ZCG> values = new List<ZCG>();

        /// <summary>
        /// Returns the new value's index, which is the count before adding: 0 for the first value,
        /// 1 for the second.
        /// </summary>
        public int JB(ZCG value)
        {
            int count = this.values.Count;
            this.values.Add(value);
            return count;
        }

        ZNH YNH.UD(string name)
        {
            return this.UD(name);
        }

        /// <summary>
        /// string.Equals is ordinal and case-sensitive, and returns the first match or null.
        /// </summary>
        public ZCG UD(string name)
        {
            foreach (ZCG zcg in this)
            {
                if (string.Equals(zcg.GC, name))
                {
                    return zcg;
                }
            }
            return null;
        }

        public void Clear()
        {
            this.values.Clear();
        }

        /// <summary>
        /// The cast throws InvalidCastException for a ZNH that is not a ZCG. Remove drops only the
        /// first occurrence, matched by reference, since ZCG has no Equals override.
        /// </summary>
        public void UL(ZNH value)
        {
            this.values.Remove((ZCG) value);
        }

        public void RemoveAt(int index)
        {
            this.values.RemoveAt(index);
        }

        [IndexerName("VL")]
        public ZNH this[int index]
        {
            get
            {
                return this.values[index];
            }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection) this.values).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        public bool TL(ZNH value)
        {
            return this.values.Contains((ZCG) value);
        }

        public int Count
        {
            get
            {
                return this.values.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return ((ICollection) this.values).IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                return ((ICollection) this.values).SyncRoot;
            }
        }
    }
}
