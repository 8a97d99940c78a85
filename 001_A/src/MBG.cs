/*
 * Holds the QBG items of one LBG, which passes itself in and reads them back through the KJH
 * interface. Lookups scan the list in order and return the first match, or null. JB creates an
 * item with an id taken from the owner's store before adding it. The explicit KJH members forward
 * to the base list.
 */
namespace A
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZALRELIN.Device;

    internal class MBG : DataItemList<QBG, ZIH>, KJH, ICollection, IEnumerable
    {
        private LBG owner;

        public MBG(LBG owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The id must be a boxed long; unboxing a boxed int here throws InvalidCastException.
        /// </summary>
        ZIH KJH.UD(object id)
        {
            return (ZIH) this.UD((long) id);
        }

        public ZIH UD(long id)
        {
            foreach (QBG qbg in (IEnumerable<ZIH>) this)
            {
                if (qbg.WC == id)
                {
                    return qbg;
                }
            }
            return null;
        }

        /// <summary>
        /// string.Compare is case-sensitive and culture-aware, and a null name matches an item
        /// whose NC is null.
        /// </summary>
        public ZIH UD(string name)
        {
            foreach (QBG qbg in (IEnumerable<ZIH>) this)
            {
                if (string.Compare(qbg.NC, name) == 0)
                {
                    return qbg;
                }
            }
            return null;
        }

        /// <summary>
        /// The id comes from the owner's GZ.NB for the category's XYF kind, so a category with no
        /// mapping throws before anything is added.
        /// </summary>
        public ZIH JB(string name, ZALRELIN.Device.MediaCategoryType category)
        {
            QBG item = new QBG(name, category);
            long id;
            bool created = ((CBG) this.owner).GZ.NB(out id, LBG.GZ(category));
            item.TD(id);
            this.Add(item);
            return item;
        }

        protected override void RJ(DWD e)
        {
            base.RJ(e);
            if ((e.I == ZVD.BB) || (e.I == ZVD.AB))
            {
                QBG item = (QBG) e.Item;
                item.GZ = this;
            }
        }

        bool KJH.TL(ZIH item)
        {
            return base.Contains(item);
        }

        void KJH.Clear()
        {
            base.Clear();
        }

        bool KJH.UL(ZIH item)
        {
            return base.Remove(item);
        }

        void KJH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        ZIH KJH.this[int index]
        {
            get
            {
                return base[index];
            }
        }

        public LBG GZ
        {
            get
            {
                return this.owner;
            }
        }
    }
}
