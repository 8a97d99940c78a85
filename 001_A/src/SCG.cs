/*
 * Keeps the device's track list and three lists of distinct tag values in memory, fills them from
 * the device database, rebuilds them and saves item changes back. LoadTask clears the lists, reads
 * the tracks, wraps each kept one as an XCG and collects its tag strings, then raises syncVersion
 * and sets syncState to RJK.CB. AB runs only a RebuildTask when the library is already loaded, or
 * a batch of LoadTask then RebuildTask when it is not. Save batches hold one task per changed item
 * and are bracketed by the database's Z and AB calls, the same pair that BeginTask, EndTask and
 * RebuildTask use. The nested tasks write syncState, syncVersion and status directly, so these
 * fields change as tasks run.
 */
namespace A {
    using System;
    using System.Collections.Generic;
    using System.IO.Compression;
    using ZALRELIN;
    using ZALRELIN.Device;
    using WUL.Localization;

    internal class SCG : EBG, VNH, YMH, WJK, UJK, QJK, TJK, FJH, EJH, IJH
    {
        /// <summary>
        /// Seven strings looked up through WDG.I once per process. GB returns this shared static
        /// array itself, so a caller that writes into it changes it for every later reader.
        /// </summary>
        internal static string[] I = new string[] { WDG.I(2984), WDG.I(68698), WDG.I(68733), WDG.I(68726), WDG.I(68705), WDG.I(68712), WDG.I(68719) };
        private TCG items;
        private UBG storage;
        /// <summary>
        /// These hold the distinct non-empty values of each track's UK, VK and WK, in that order,
        /// in order of first appearance. LoadTask fills them, and both LoadTask and RebuildTask
        /// empty them.
        /// </summary>
        private YCG firstTagValues;
        private YCG secondTagValues;
        private YCG thirdTagValues;
        /// <summary>
        /// RJK.AB while loading, RJK.DB while rebuilding, RJK.CB after a finished load or a
        /// successful rebuild, RJK.Z when a load stops early, and RJK.BB when a rebuild ends
        /// without AKK.AB.
        /// </summary>
        private RJK syncState;
        /// <summary>
        /// Goes up by one for each load that reaches the end of LoadTask.YC, so a reader can tell a
        /// fresh load from an older one by comparing values.
        /// </summary>
        private int syncVersion;
        private VJK mode;
        internal XYF rw;
        /// <summary>
        /// Starts as SJK.CB and is overwritten with the database's GC whenever a load or rebuild
        /// task reaches ZC.
        /// </summary>
        private SJK status;

        public SCG(LYF connection, IDG firstQueue, IDG secondQueue)
            : base(connection, firstQueue, secondQueue, MediaType.Media)
        {
            this.firstTagValues = new YCG();
            this.secondTagValues = new YCG();
            this.thirdTagValues = new YCG();
            this.mode = VJK.AB;
            this.rw = XYF.AB;
            this.status = SJK.CB;
            // Both the item list and the storage object get this library as their owner, and UBG
            // also receives the same two queues that went to the base.
            this.items = new TCG(this);
            this.storage = new UBG(this, firstQueue, secondQueue);
        }

        /// <summary>
        /// When already loaded (RJK.CB), only a rebuild runs: it goes to ot and carries the
        /// caller's callback. Otherwise a load must come first, so a UWF batch holds LoadTask and
        /// then RebuildTask, neither with its own callback. The caller's callback sits on the
        /// batch, and the batch goes to HZ rather than ot.
        /// </summary>
        public MMK AB(BKK callback, object state)
        {
            RWF task;
            if (this.syncState == RJK.CB)
            {
                task = this.yd(callback, state);
                base.ot.BB(task);
                return task;
            }
            UWF batch = new UWF(callback, state);
            batch.UF(this.CreateLoadTask(null, BFG.I));
            batch.UF(this.yd(null, BFG.I));
            base.HZ.BB(batch);
            return batch;
        }

        /// <summary>
        /// ZMH.AB and ZMH.BB start a load only while SyncState is not RJK.CB. Once loaded, they
        /// return a GMK built with true and no task runs. ZMH.DB (the value of ZMH.CB) goes
        /// through AB, and every other kind throws.
        /// </summary>
        public MMK BB(ZMH kind, BKK callback, object state)
        {
            switch (kind)
            {
                case ZMH.AB:
                case ZMH.BB:
                    if ((this.SyncState == RJK.CB) == false)
                    {
                        return this.KB(callback, state);
                    }
                    return new GMK(true, callback, state);

                case ZMH.DB:
                    return this.AB(callback, state);
            }
            throw new ArgumentOutOfRangeException(WDG.I(68648));
        }

        public MMK CB(ZMH kind, BKK callback, object state)
        {
            return null;
        }

        private SCG.LoadTask CreateLoadTask(BKK callback, object state)
        {
            return new SCG.LoadTask(this, callback, state);
        }

        /// <summary>
        /// Attached to a save batch's TC event. It calls the database's AB, closing the Z call that
        /// OnBatchStarting made.
        /// </summary>
        private void OnBatchFinished(object sender, EventArgs e)
        {
            base.GZ.AB();
        }

        /// <summary>
        /// Queues a BeginTask on ot, so the database's Z call runs as a task in turn rather than
        /// here. HZ() queues the matching AB.
        /// </summary>
        public void GZ()
        {
            SCG.BeginTask task = new SCG.BeginTask(this, KFG.I);
            base.ot.BB(task);
        }

        /// <summary>
        /// Attached to a save batch's UC event. It calls the database's Z, which OnBatchFinished
        /// later closes with AB.
        /// </summary>
        private void OnBatchStarting(object sender, EventArgs e)
        {
            base.GZ.Z();
        }

        public void HZ()
        {
            SCG.EndTask task = new SCG.EndTask(this, KFG.I);
            base.ot.BB(task);
        }

        /// <summary>
        /// syncState is set to RJK.AB at call time, before the task starts, so SyncState stops
        /// reporting RJK.CB at once. The load task goes to os, not ot.
        /// </summary>
        public MMK KB(BKK callback, object state)
        {
            this.syncState = RJK.AB;
            SCG.LoadTask task = this.CreateLoadTask(callback, state);
            base.os.BB(task);
            return task;
        }

        public MMK LB(BKK callback, object state)
        {
            return this.LB(callback, null, state);
        }

        /// <summary>
        /// itemCallback goes to every per-item save task, while callback belongs to the batch. The
        /// whole batch is queued on ot.
        /// </summary>
        public MMK LB(BKK callback, DKK itemCallback, object state)
        {
            UWF batch = this.CreateSaveBatch(callback, itemCallback, state);
            base.ot.BB(batch);
            return batch;
        }

        /// <summary>
        /// Builds one save task per item from GetChanges. With no changes the batch is empty but
        /// still carries the UC and TC handlers. An item whose upload is already pending
        /// contributes that pending task, now using itemCallback (see XCG.CreateSaveTask).
        /// </summary>
        private UWF CreateSaveBatch(BKK callback, DKK itemCallback, object state)
        {
            UWF batch = new UWF(callback, state);
            batch.UC += new EventHandler(this.OnBatchStarting);
            batch.TC += new EventHandler(this.OnBatchFinished);
            foreach (XCG xcg in this.items.GetChanges())
            {
                batch.UF(xcg.CreateSaveTask(itemCallback, state));
            }
            return batch;
        }

        /// <summary>
        /// This only creates the RebuildTask; the caller must queue it, as AB does.
        /// </summary>
        public RWF yd(BKK callback, object state)
        {
            return new SCG.RebuildTask(this, callback, state);
        }

        public VJK OB
        {
            get
            {
                return this.mode;
            }
        }

        public RJK SyncState
        {
            get
            {
                return this.syncState;
            }
        }

        public int SyncVersion
        {
            get
            {
                return this.syncVersion;
            }
        }

        public SJK PB
        {
            get
            {
                return this.status;
            }
        }

        public string[] GB
        {
            get
            {
                return I;
            }
        }

        public OIH HB
        {
            get
            {
                return MYH.AB(UFE.AB);
            }
        }

        public JJH IB
        {
            get
            {
                return JJH.NFE;
            }
        }

        public TCG KL
        {
            get
            {
                return this.items;
            }
        }

        WNH VNH.KL
        {
            get
            {
                return this.items;
            }
        }

        public YCG UI
        {
            get
            {
                return this.firstTagValues;
            }
        }

        YNH EJH.UI
        {
            get
            {
                return this.firstTagValues;
            }
        }

        public YCG VI
        {
            get
            {
                return this.secondTagValues;
            }
        }

        YNH EJH.VI
        {
            get
            {
                return this.secondTagValues;
            }
        }

        public YCG WI
        {
            get
            {
                return this.thirdTagValues;
            }
        }

        YNH EJH.WI
        {
            get
            {
                return this.thirdTagValues;
            }
        }

        public UBG SI
        {
            get
            {
                return this.storage;
            }
        }

        LNH FJH.SI
        {
            get
            {
                return this.storage;
            }
        }

        public XYF MediaKind
        {
            get
            {
                return this.rw;
            }
            set
            {
                this.rw = value;
            }
        }

        /// <summary>
        /// Base disposal runs first. The database object is disposed afterwards, and only when
        /// disposing is true.
        /// </summary>
        protected override void ZP(bool disposing)
        {
            base.ZP(disposing);
            if (disposing && (base.GZ != null))
            {
                base.GZ.Dispose();
            }
        }

        /// <summary>
        /// Subscriptions are forwarded to the item list's OT event through its TVD interface, and
        /// this class keeps no handler list of its own.
        /// </summary>
        public event AWD OT
        {
            add
            {
                ((TVD) this.items).OT += value;
            }
            remove
            {
                ((TVD) this.items).OT -= value;
            }
        }

        /// <summary>
        /// Runs the database's Z call as a queued step and completes itself at once with NC.
        /// EndTask does the same for AB.
        /// </summary>
        private class BeginTask : TWF
        {
            private SCG library;

            public BeginTask(SCG library, BKK callback) : base(library, null, callback)
            {
                this.library = library;
            }

            protected override void YC()
            {
                ((CBG) this.library).GZ.Z();
                base.NC();
            }
        }

        private class EndTask : TWF
        {
            private SCG library;

            public EndTask(SCG library, BKK callback) : base(library, null, callback)
            {
                this.library = library;
            }

            protected override void YC()
            {
                ((CBG) this.library).GZ.AB();
                base.NC();
            }
        }

        /// <summary>
        /// Refills the library from the database. Every early stop calls progress.UF() and sets
        /// syncState to RJK.Z, then returns without NC. That leaves the lists empty or partly
        /// filled and syncVersion unchanged.
        /// </summary>
        private class LoadTask : TWF
        {
            private SCG library;

            public LoadTask(SCG library, BKK callback, object state) : base(library, state, callback)
            {
                this.library = library;
            }

            protected override void YC()
            {
                this.library.syncState = RJK.AB;
                LYF connection = this.library.oq;
                DZF database = ((CBG) this.library).GZ;
                WWF progress = new WWF(this, 2);
                try
                {
                    // The lists are emptied before the database is asked anything, so an early
                    // stop leaves an empty library rather than the previous load.
                    this.library.items.ListClear();
                    this.library.secondTagValues.Clear();
                    this.library.firstTagValues.Clear();
                    this.library.thirdTagValues.Clear();
                    if (((PYF) database).I(progress) == false)
                    {
                        progress.UF();
                        this.library.syncState = RJK.Z;
                        return;
                    }
                    else
                    {
                        Dictionary<string, string> firstSeen = new Dictionary<string, string>();
                        Dictionary<string, string> secondSeen = new Dictionary<string, string>();
                        Dictionary<string, string> thirdSeen = new Dictionary<string, string>();
                        XYF kind = database.EC();
                        if (QWF.I(progress, 10))
                        {
                            progress.UF();
                            this.library.syncState = RJK.Z;
                            return;
                        }
                        else if (QWF.I(progress, 30))
                        {
                            progress.UF();
                            this.library.syncState = RJK.Z;
                            return;
                        }
                        else
                        {
                            // Only records whose AD equals YYF.Z are kept; the loop skips the
                            // rest.
                            AZF[] tracks = database.HB(YYF.Z);
                            if (QWF.I(progress, 30))
                            {
                                progress.UF();
                                this.library.syncState = RJK.Z;
                                return;
                            }
                            else
                            {
                                // Each kept track becomes an XCG built from its AZF, is added with
                                // ListAdd and has YQ called. Its three tag strings then feed the
                                // distinct lists.
                                foreach (AZF track in tracks)
                                {
                                    if (track.AD == YYF.Z)
                                    {
                                        XCG item = new XCG(track);
                                        this.library.items.ListAdd(item);
                                        item.YQ();
                                        this.AddDistinct(track.UK, firstSeen, this.library.firstTagValues);
                                        this.AddDistinct(track.VK, secondSeen, this.library.secondTagValues);
                                        this.AddDistinct(track.WK, thirdSeen, this.library.thirdTagValues);
                                    }
                                }
                                // Set before the last progress check. An exception anywhere in the
                                // try sets AKK.GZ in the catch instead, and still falls through to
                                // the version bump, RJK.CB and NC.
                                base.UF = AKK.AB;
                                if (QWF.I(progress, 70))
                                {
                                    progress.UF();
                                    this.library.syncState = RJK.Z;
                                    return;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    base.UF = AKK.GZ;
                }
                // Example: a library at version 3 becomes 4 here, whether the try ended normally
                // or through the catch.
                this.library.syncVersion++;
                this.library.syncState = RJK.CB;
                base.NC();
            }

            /// <summary>
            /// Before completing, status is refreshed from the database's GC when there is a
            /// database.
            /// </summary>
            protected override void ZC(CKK args)
            {
                DZF database = ((CBG) this.library).GZ;
                if (database != null)
                {
                    this.library.status = database.GC;
                }
                base.ZC(args);
            }

            /// <summary>
            /// seen acts as a set, using the default ordinal, case-sensitive comparer. Example: UK
            /// values "Rock", "Rock", "rock" and "" give two entries, "Rock" then "rock", and the
            /// empty one is skipped. Every entry gets id 0.
            /// </summary>
            private void AddDistinct(string value, Dictionary<string, string> seen, YCG values)
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    string key = null;
                    if (seen.TryGetValue(value, out key) == false)
                    {
                        seen.Add(value, value);
                        ZCG item = new ZCG(0L, value);
                        values.JB(item);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the database to re-read every kept track. Z is called first and AB runs in a
        /// finally block, so AB runs even when a call throws. Only the first kept track's KB call
        /// receives this task itself.
        /// </summary>
        private class RebuildTask : TWF
        {
            private SCG library;
            private LYF connection;
            private AZF firstTrack;

            public RebuildTask(SCG library, BKK callback, object state) : base(library, state, callback)
            {
                if (library == null)
                {
                    throw new ArgumentNullException(WDG.I(68994));
                }
                this.library = library;
                this.connection = this.library.oq;
            }

            /// <summary>
            /// On AKK.AB, items and storage accept their changes and syncState becomes RJK.CB. Any
            /// other outcome sets RJK.BB without calling AcceptChanges.
            /// </summary>
            protected override void SC(EventArgs e)
            {
                if (base.UF == AKK.AB)
                {
                    this.library.syncState = RJK.CB;
                    this.library.items.AcceptChanges();
                    this.library.storage.AcceptChanges();
                }
                else
                {
                    this.library.syncState = RJK.BB;
                }
                base.SC(e);
            }

            protected override void YC()
            {
                // Items, tag lists and storage are all cleared, and nothing in this task refills
                // them. syncState stays RJK.DB until SC runs.
                this.library.syncState = RJK.DB;
                this.library.items.ListClear();
                this.library.secondTagValues.Clear();
                this.library.firstTagValues.Clear();
                this.library.thirdTagValues.Clear();
                this.library.storage.Clear();
                DZF database = ((CBG) this.library).GZ;
                try
                {
                    database.Z();
                    // Every entry whose GB is false gets WB with PWF.UF before the tracks are
                    // handled.
                    foreach (CZF entry in database.QB())
                    {
                        if (entry.GB == false)
                        {
                            database.WB(entry.I, PWF.UF);
                        }
                    }
                    AZF[] tracks = database.HB(XYF.Z);
                    if ((tracks != null) && (tracks.Length > 0))
                    {
                        // step is 100 divided by the track count, and each percent is truncated to
                        // int. Example: 4 tracks give step 25 and reports of 0, 25, 50 and 75. The
                        // last index is Length - 1, so this loop never reports 100.
                        double step = 100.0 / ((double) tracks.Length);
                        int percent = 0;
                        for (int i = 0; i < tracks.Length; i++)
                        {
                            if (tracks[i].AD == YYF.Z)
                            {
                                // The first track with AD == YYF.Z is remembered, and its KB call
                                // receives this task; every later one gets PWF.UF.
                                if (this.firstTrack == null)
                                {
                                    this.firstTrack = tracks[i];
                                    database.KB(tracks[i].WC, this);
                                }
                                else
                                {
                                    database.KB(tracks[i].WC, PWF.UF);
                                }
                            }
                            percent = (int)(i * step);
                            if (percent <= 100)
                            {
                                base.LC(percent);
                            }
                        }
                    }
                }
                finally
                {
                    database.AB();
                }
                // If no track was kept, no KB call received this task, so it completes here.
                // Otherwise YC returns without NC.
                if (this.firstTrack == null)
                {
                    base.NC();
                }
            }

            protected override void ZC(CKK args)
            {
                DZF database = ((CBG) this.library).GZ;
                if (database != null)
                {
                    this.library.status = database.GC;
                }
                base.ZC(args);
            }
        }
    }
}
