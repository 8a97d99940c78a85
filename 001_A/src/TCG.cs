/*
 * Holds the library's tracks as XCG items and finds them by id or by path with linear scans. A new
 * track gets an id from the database before it is added. The list's change hook points each added
 * item back at this list, which XCG.Library needs.
 */
namespace A {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO.Compression;
    using ZALRELIN.Device;

    internal class TCG : DataItemList<XCG, XNH>, WNH, ICollection, IEnumerable
    {
        private SCG library;

        public TCG(SCG library)
        {
            this.library = library;
        }

        /// <summary>
        /// id must be a boxed long. A boxed int or any other type throws InvalidCastException at
        /// the unboxing cast.
        /// </summary>
        XNH WNH.UD(object id)
        {
            return this.UD((long) id);
        }

        public XNH UD(long id)
        {
            foreach (XCG xcg in this)
            {
                if (xcg.WC == id)
                {
                    return xcg;
                }
            }
            return null;
        }

        /// <summary>
        /// string.Compare without options is case-sensitive and culture-sensitive, and the first
        /// match wins.
        /// </summary>
        public XNH UD(string path)
        {
            foreach (XCG xcg in this)
            {
                if (string.Compare(xcg.NC, path) == 0)
                {
                    return xcg;
                }
            }
            return null;
        }

        public XNH JB(string path)
        {
            return this.JB(path, MediaCategoryType.Music);
        }

        /// <summary>
        /// The database's NB allocates the id for the mapped category, and it is set on the item
        /// before Add, so the item joins the list already carrying its id.
        /// </summary>
        public XNH JB(string path, MediaCategoryType category)
        {
            XCG item = new XCG(path, category);
            long id = 0L;
            ((CBG) this.library).GZ.NB(out id, LBG.GZ(category));
            item.TD(id);
            base.Add(item);
            return item;
        }

        public XNH JB(string path, string name)
        {
            return null;
        }

        /// <summary>
        /// Only ZVD.CB and ZVD.BB changes point the item back at this list. XCG.Library reads
        /// list.GZ, so an XCG whose list was never set throws NullReferenceException there.
        /// </summary>
        protected override void RJ(DWD args)
        {
            base.RJ(args);
            if ((args.I == ZVD.CB) || (args.I == ZVD.BB))
            {
                XCG xcg = (XCG) args.Item;
                xcg.GZ = this;
            }
        }

        bool WNH.TL(XNH item)
        {
            return base.Contains(item);
        }

        void WNH.Clear()
        {
            base.Clear();
        }

        bool WNH.UL(XNH item)
        {
            return base.Remove(item);
        }

        void WNH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        XNH WNH.this[int index]
        {
            get { return base[index]; }
        }

        public SCG GZ
        {
            get
            {
                return this.library;
            }
        }
    }
}
