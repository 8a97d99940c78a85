/*
 * Holds playlists as HCG entries of an ECG, creates them with an id issued by the database and
 * finds them by name. JT returns the playlist of category QJH.AB and creates one on first use. The
 * change hook points each added entry back at this list.
 */
namespace A {
    using System.Collections;
    using ZALRELIN.Device;

    internal class MCG : DataItemList<HCG, SNH>, UNH, ICollection, IEnumerable
    {
        private ECG library;

        internal MCG(ECG library)
        {
            this.library = library;
        }

        /// <summary>
        /// The id comes from the database's TB, and every new entry starts with flags Z, AB and HZ.
        /// </summary>
        public SNH JB(string name, QJH category)
        {
            long id;
            ((CBG) this.library).GZ.TB(out id);
            HCG entry = new HCG(id, name, category, DJH.Z | DJH.AB | DJH.HZ);
            base.Add(entry);
            return entry;
        }

        /// <summary>
        /// This getter has side effects. When no QJH.AB entry exists, it allocates an id and adds
        /// one under a looked-up name, so later reads return that same entry.
        /// </summary>
        public HCG JT
        {
            get
            {
                foreach (HCG entry in this)
                {
                    if (entry.Category == QJH.AB)
                    {
                        return entry;
                    }
                }
                return (HCG) this.JB(WDG.I(69929), QJH.AB);
            }
        }

        SNH UNH.JT
        {
            get
            {
                return this.JT;
            }
        }

        /// <summary>
        /// The match is case-insensitive and culture-sensitive, and returns the first hit or null.
        /// </summary>
        public HCG UD(string name)
        {
            foreach (HCG entry in this)
            {
                if (string.Compare(entry.NC, name, true) == 0)
                {
                    return entry;
                }
            }
            return null;
        }

        SNH UNH.UD(string name)
        {
            return this.UD(name);
        }

        protected override void RJ(DWD args)
        {
            base.RJ(args);
            if ((args.I == ZVD.CB) || (args.I == ZVD.BB))
            {
                HCG entry = (HCG) args.Item;
                entry.GZ = this;
            }
        }

        public ECG GZ
        {
            get
            {
                return this.library;
            }
        }

        void UNH.Clear()
        {
            base.Clear();
        }

        bool UNH.UL(SNH item)
        {
            return base.Remove(item);
        }

        void UNH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        SNH UNH.this[int index]
        {
            get { return base[index]; }
        }
    }
}
