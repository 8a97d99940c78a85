/*
 * Holds the entries of one playlist (owner) and creates them with an id issued by the database and
 * the current local time.
 */
namespace A {
    using System;
    using System.Collections;
    using ZALRELIN.Device;

    internal class NCG : DataItemList<LCG, RNH>, TNH, ICollection, IEnumerable
    {
        private HCG owner;

        public NCG(HCG owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Defaults to MediaCategoryType.Video, whereas TCG.JB defaults to Music.
        /// </summary>
        public RNH JB(string path)
        {
            return this.JB(path, MediaCategoryType.Video);
        }

        public RNH JB(string path, MediaCategoryType category)
        {
            // Reaches the database through owner.GZ, which MCG.RJ assigns when the playlist is
            // added to an MCG.
            long id;
            ((CBG) this.owner.Library).GZ.NB(out id, LBG.GZ(category));
            LCG entry = new LCG(id, path, category, DateTime.Now);
            base.Add(entry);
            return entry;
        }

        /// <summary>
        /// Added entries are pointed at the owning playlist, not at this list.
        /// </summary>
        protected override void RJ(DWD args)
        {
            base.RJ(args);
            if ((args.I == ZVD.CB) || (args.I == ZVD.BB))
            {
                LCG entry = (LCG) args.Item;
                entry.GZ = this.owner;
            }
        }

        void TNH.Clear()
        {
            base.Clear();
        }

        bool TNH.UL(RNH item)
        {
            return base.Remove(item);
        }

        void TNH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        RNH TNH.this[int index]
        {
            get { return base[index]; }
        }
    }
}
