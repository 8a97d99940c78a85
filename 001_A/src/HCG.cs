/*
 * A playlist of a device's library (readable iPodPlaylist): its id and title, its category and flags,
 * its entries (NCG, each LCG the id of a track). It belongs to a playlist list: MCG (GZ) or a
 * library's playlists (UBG), which give its library. A change of its entries marks it changed; its
 * save (LB) adds, deletes, renames or refills it in the device's database, and accepts it when that
 * succeeds.
 */
namespace A {
    using System;
    using System.Collections;
    using ZALRELIN.Device;

    internal class HCG : VVD<HCG.Key>, SNH, MNH, NJH, YJK, DNH
    {
        private readonly QJH category;
        private readonly NCG items;
        private readonly Links links;
        private DJH flags;
        private MCG list;
        private CBG library;

        public HCG(long id, string name, QJH category, DJH flags)
        {
            base.AQ.I = id;
            base.AQ.Z = name;
            this.category = category;
            this.flags = flags;
            this.items = new NCG(this);
            this.links = new Links(this.items);
            ((TVD) this.items).OT += new AWD(this.OnItemsChanged);
        }

        public long WC
        {
            get { return base.AQ.I; }
        }

        object DNH.WC
        {
            get { return base.AQ.I; }
        }

        public string NC
        {
            get { return base.AQ.Z; }
            set
            {
                if (value != base.AQ.Z)
                {
                    base.AQ.Z = value;
                    this.XT();
                }
            }
        }

        public string Title
        {
            get { return base.AQ.Z; }
        }

        public QJH Category
        {
            get { return this.category; }
        }

        public DJH XC
        {
            get { return this.flags; }
        }

        public NCG IT
        {
            get { return this.items; }
        }

        TNH SNH.IT
        {
            get { return this.items; }
        }

        PNH MNH.IT
        {
            get { return this.links; }
        }

        /// <summary>The playlist list it is in (MCG sets it).</summary>
        public MCG GZ
        {
            get { return this.list; }
            internal set { this.list = value; }
        }

        /// <summary>The library it belongs to: the one of its list, or the one whose playlists hold it.</summary>
        public CBG Library
        {
            get { return this.library ?? (this.list != null ? this.list.GZ : null); }
            internal set { this.library = value; }
        }

        /// <summary>Takes the id the database gave it.</summary>
        public void TD(long id)
        {
            base.AQ.I = id;
        }

        public MMK LB(DKK callback, object state)
        {
            RWF task = this.CreateSaveTask(callback, state);
            this.Library.HZ.BB(task);
            return task;
        }

        internal RWF CreateSaveTask(DKK callback, object state)
        {
            return new SaveTask(this, callback, state);
        }

        /// <summary>A change of its entries (not a load) changes the playlist.</summary>
        private void OnItemsChanged(object sender, DWD e)
        {
            if (e.I != ZVD.AB)
            {
                this.XT();
            }
        }

        public class Key : WVD
        {
            public long I;
            public string Z;
        }

        /// <summary>The entries as the ids of their tracks (MNH.IT): JB links a track by its id.</summary>
        private class Links : PNH, ICollection
        {
            private readonly NCG items;

            public Links(NCG items)
            {
                this.items = items;
            }

            public NNH JB(object id)
            {
                LCG entry = new LCG((long) id, null, MediaCategoryType.Music, DateTime.Now);
                this.items.Add(entry);
                return entry;
            }

            public bool TL(NNH entry)
            {
                return this.items.Contains((RNH) entry);
            }

            public void Clear()
            {
                this.items.Clear();
            }

            public bool UL(NNH entry)
            {
                return this.items.Remove((RNH) entry);
            }

            public void RemoveAt(int index)
            {
                this.items.RemoveAt(index);
            }

            public NNH this[int index]
            {
                get { return (NNH) this.items[index]; }
            }

            public int Count
            {
                get { return this.items.Count; }
            }

            public bool IsSynchronized
            {
                get { return false; }
            }

            public object SyncRoot
            {
                get { return ((ICollection) this.items).SyncRoot; }
            }

            public void CopyTo(Array array, int index)
            {
                ((ICollection) this.items).CopyTo(array, index);
            }

            public IEnumerator GetEnumerator()
            {
                return ((IEnumerable) this.items).GetEnumerator();
            }
        }

        /// <summary>
        /// Saves the playlist by its state, its changes grouped in one commit of the database: a new one
        /// is made (the database gives its id) and gets its entries; a deleted one is deleted (one the
        /// database never had needs nothing); a changed one is renamed and gets its new entries and
        /// loses its deleted ones. It completes when the database commits, or at once when nothing
        /// waits on the database.
        /// </summary>
        private class SaveTask : TWF
        {
            private readonly HCG playlist;
            private readonly DKK callback;
            private FKK result;

            public SaveTask(HCG playlist, DKK callback, object state) : base(playlist, state, KFG.I)
            {
                this.playlist = playlist;
                this.callback = callback;
            }

            protected override void YC()
            {
                DZF database = this.playlist.Library.GZ;
                bool waiting = false;
                switch (this.playlist.BU)
                {
                    case YVD.AB:
                        database.Z();
                        try
                        {
                            CZF created;
                            waiting = database.Playlists.CreatePlaylist(this.playlist.WC, this.playlist.NC, out created, this);
                            if (created != null)
                            {
                                this.playlist.TD(created.Id);
                                foreach (LCG entry in this.playlist.items.GetChanges())
                                {
                                    database.Playlists.AddTrackToPlaylist(created.Id, entry.WC, PWF.UF);
                                }
                            }
                        }
                        finally
                        {
                            database.AB();
                        }
                        this.result = FKK.I;
                        break;

                    case YVD.DB:
                        this.result = FKK.HZ;
                        if (this.playlist.WC != 0L)
                        {
                            waiting = database.Playlists.DeletePlaylist(this.playlist.WC, this);
                        }
                        break;

                    case YVD.HZ:
                        database.Z();
                        try
                        {
                            foreach (LCG entry in this.playlist.items.GetChanges())
                            {
                                if (entry.BU == YVD.AB)
                                {
                                    database.Playlists.AddTrackToPlaylist(this.playlist.WC, entry.WC, PWF.UF);
                                }
                                else if (entry.BU == YVD.DB)
                                {
                                    database.Playlists.RemoveTrackFromPlaylist(this.playlist.WC, entry.WC, PWF.UF);
                                }
                            }
                            waiting = database.Playlists.RenamePlaylist(this.playlist.WC, this.playlist.NC, this);
                        }
                        finally
                        {
                            database.AB();
                        }
                        this.result = FKK.GZ;
                        break;
                }
                if (!waiting)
                {
                    base.NC();
                }
            }

            protected override void SC(EventArgs e)
            {
                if (base.RC == AKK.AB)
                {
                    this.playlist.items.AcceptChanges();
                    this.playlist.YQ();
                }
                if (this.callback != null)
                {
                    this.callback(this, new EKK(base.AsyncState, this.playlist, base.RC, 0, base.ErrorMessage, this.result));
                }
                base.SC(e);
            }
        }
    }

    /// <summary>An entry of a playlist (readable iPodTrack in a playlist): the id of its track, its file and category, when it was added.</summary>
    internal class LCG : VVD<LCG.Key>, RNH, NNH, DNH
    {
        private HCG owner;

        public LCG(long id, string path, MediaCategoryType category, DateTime added)
        {
            base.AQ.I = id;
            base.AQ.Z = path;
            base.AQ.AB = category;
            base.AQ.BB = added;
        }

        public long WC
        {
            get { return base.AQ.I; }
        }

        object DNH.WC
        {
            get { return base.AQ.I; }
        }

        object NNH.OJ
        {
            get { return base.AQ.I; }
        }

        public string NC
        {
            get { return base.AQ.Z; }
        }

        public MediaCategoryType TK
        {
            get { return base.AQ.AB; }
        }

        public DateTime PC
        {
            get { return base.AQ.BB; }
        }

        /// <summary>The playlist it is in (NCG sets it).</summary>
        public HCG GZ
        {
            get { return this.owner; }
            internal set { this.owner = value; }
        }

        /// <summary>An entry only points at a track of the library: a file is copied in to the library's track, not to the entry.</summary>
        public MMK WB(ZYJ source, BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        public class Key : WVD
        {
            public long I;
            public string Z;
            public MediaCategoryType AB;
            public DateTime BB;
        }
    }
}
