/*
 * The playlists of a library (readable iPodPlaylistCollection): loaded from the device's database
 * with their entries (KB, on the database's queue), made (JB, the database gives the id), and saved
 * as a batch of each changed playlist's save (LB, on the library's save queue).
 */
namespace A {
    using System;
    using System.Collections;
    using ZALRELIN.Device;

    internal class UBG : DataItemList<HCG, MNH>, LNH, QJK, UJK, WJK, TJK
    {
        private readonly CBG library;
        private RJK syncState;
        private int syncVersion;

        public UBG(CBG library, IDG actions, IDG syncActions)
        {
            this.library = library;
        }

        public CBG GZ
        {
            get { return this.library; }
        }

        public RJK SyncState
        {
            get { return this.syncState; }
        }

        public int SyncVersion
        {
            get { return this.syncVersion; }
        }

        public SJK PB
        {
            get { return this.library.GZ.GC; }
        }

        /// <summary>Each playlist saves on its own (YJK), and the list saves as a whole.</summary>
        public VJK OB
        {
            get { return VJK.SaveLibrary | VJK.SavePlaylist; }
        }

        public MMK KB(BKK callback, object state)
        {
            this.syncState = RJK.I;
            LoadTask task = new LoadTask(this, callback, state);
            this.library.os.BB(task);
            return task;
        }

        public MMK LB(BKK callback, object state)
        {
            return this.LB(callback, null, state);
        }

        public MMK LB(BKK callback, DKK itemCallback, object state)
        {
            UWF batch = new UWF(callback, state);
            foreach (HCG playlist in this.GetChanges())
            {
                batch.UF(playlist.CreateSaveTask(itemCallback, state));
            }
            this.library.ot.BB(batch);
            return batch;
        }

        public MNH UD(object id)
        {
            foreach (HCG playlist in this)
            {
                if (object.Equals(((DNH) playlist).WC, id))
                {
                    return playlist;
                }
            }
            return null;
        }

        /// <summary>A new playlist of the user's, with an id from the database.</summary>
        public MNH JB(string name)
        {
            long id;
            this.library.GZ.TB(out id);
            HCG playlist = new HCG(id, name, QJH.AB, DJH.Z | DJH.AB | DJH.HZ);
            this.Add(playlist);
            return playlist;
        }

        protected override void RJ(DWD args)
        {
            base.RJ(args);
            if ((args.I == ZVD.CB) || (args.I == ZVD.BB))
            {
                ((HCG) args.Item).Library = this.library;
            }
        }

        bool LNH.TL(MNH playlist)
        {
            return this.Contains(playlist);
        }

        bool LNH.UL(MNH playlist)
        {
            return this.Remove(playlist);
        }

        /// <summary>Reads the user's playlists and their entries from the database.</summary>
        private class LoadTask : TWF
        {
            private readonly UBG list;

            public LoadTask(UBG list, BKK callback, object state) : base(list, state, callback)
            {
                this.list = list;
            }

            protected override void YC()
            {
                DZF database = this.list.library.GZ;
                this.list.ListClear();
                foreach (CZF record in database.QB())
                {
                    HCG playlist = new HCG(record.Id, record.Name, QJH.AB, DJH.Z | DJH.AB);
                    this.list.ListAdd(playlist);
                    foreach (long track in database.Playlists.GetPlaylistTracks(record.Id, XYF.All) ?? new long[0])
                    {
                        LCG entry = new LCG(track, null, MediaCategoryType.Music, record.Created);
                        playlist.IT.ListAdd(entry);
                        entry.YQ();
                    }
                    playlist.YQ();
                }
                this.list.syncVersion++;
                this.list.syncState = RJK.CB;
                base.NC();
            }
        }
    }

    /// <summary>The categories of a library's media (LBG.PI): one for each kind of media its database takes.</summary>
    internal class RBG : LJH, IEnumerable
    {
        private readonly LBG library;

        public RBG(LBG library)
        {
            this.library = library;
        }

        public IEnumerator GetEnumerator()
        {
            XYF kinds = ((CBG) this.library).GZ.EC();
            foreach (XYF kind in new XYF[] { XYF.AB, XYF.BB, XYF.CB, XYF.DB, XYF.EB, XYF.FB, XYF.GB })
            {
                if ((kinds & kind) == kind)
                {
                    yield return new SBG(LBG.HZ(kind));
                }
            }
        }
    }

    /// <summary>A category of a library's media: CJ.</summary>
    internal class SBG
    {
        private readonly MediaCategoryType category;

        public SBG(MediaCategoryType category)
        {
            this.category = category;
        }

        public MediaCategoryType CJ
        {
            get { return this.category; }
        }
    }
}
