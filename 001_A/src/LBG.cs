/*
 * Keeps a player's media library in memory and moves it to and from the store reached through the
 * base class's GZ member. Loading runs as a LoadTask that rebuilds the item list and the three
 * group collections from store records, while keeping items flagged in XC bit 8 or bit 32 in place
 * of their records. Syncing runs as a SyncTask that works on the store and settles SyncState in
 * its completion handler. AB chains a load and then a sync unless SyncState already equals RJK.GB.
 * Saving gathers the item list's pending changes into one composite task whose start and end
 * events bracket the store work with GZ.Z() and GZ.AB().
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// The nested tasks write owner.syncState, owner.items and the group collections directly, so
    /// SyncState and the group properties show whatever the last task left.
    /// </summary>
    internal class LBG : CBG, HJH, XJK, HYF, YMH, WJK, UJK, QJK, TJK, FJH, EJH, IJH
    {
        /// <summary>
        /// Built once by the static constructor and returned by GB and by QI for podcast and
        /// iTunesUInversity, so all callers share this one array instance.
        /// </summary>
        internal static string[] I;
        /// <summary>
        /// Created lazily by PI on first read, then reused.
        /// </summary>
        private RBG categories;
        private MBG items;
        /// <summary>
        /// Cleared by SyncTask before each sync and accepted in its completion handler when the
        /// sync succeeds.
        /// </summary>
        private UBG lists;
        /// <summary>
        /// Filled by LoadTask from each item's UK, VK and WK values respectively, each name at most
        /// once per load, and exposed through UI, VI and WI.
        /// </summary>
        private YCG firstGroups = new YCG();
        private YCG secondGroups = new YCG();
        private YCG thirdGroups = new YCG();
        /// <summary>
        /// Written only by KB and the nested tasks, and it holds the enum's default value until the
        /// first load or sync runs.
        /// </summary>
        private RJK syncState;
        /// <summary>
        /// Replaced whole by UsageTask with the summed totals and read through GN.
        /// </summary>
        private KYF usage = new KYF();

        static LBG()
        {
            I = new string[] { WDG.I(68663), WDG.I(68670), WDG.I(68677), WDG.I(68684), WDG.I(68691), WDG.I(2984), WDG.I(68698), WDG.I(68705), WDG.I(68712), WDG.I(68719), WDG.I(68726), WDG.I(68733) };
        }

        /// <summary>
        /// The item list gets a back-reference to this instance, and the list collection is built
        /// over the same two stores that go to the base class.
        /// </summary>
        public LBG(LYF device, IDG firstStore, IDG secondStore) : base(device, firstStore, secondStore)
        {
            this.items = new MBG(this);
            this.lists = new UBG(this, firstStore, secondStore);
        }

        /// <summary>
        /// When SyncState already equals RJK.GB, only a SyncTask is queued on ot. Otherwise a
        /// composite is built with a load child and then a sync child, added in that order, and it
        /// is handed to base.HZ. The children get a null callback and BFG.I as state, so only the
        /// composite reports to the caller.
        /// </summary>
        public MMK AB(BKK callback, object state)
        {
            RWF item;
            if (this.syncState == RJK.GB)
            {
                item = this.yb(callback, state);
                this.ot.BB(item);
                return item;
            }
            UWF uwf = new UWF(callback, state);
            uwf.UF(this.CreateLoadTask(null, BFG.I));
            uwf.UF(this.yb(null, BFG.I));
            base.HZ.BB(uwf);
            return uwf;
        }

        public RWF yb(BKK callback, object state)
        {
            SyncTask task = new SyncTask(this, callback, state);
            return task;
        }

        /// <summary>
        /// Modes AB and BB only need a load. If SyncState already equals RJK.GB, a GMK built with
        /// true is returned and nothing is queued; otherwise KB queues a LoadTask. Mode CB goes
        /// through AB for a load plus a sync, and any other mode throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public MMK BB(ZMH mode, BKK callback, object state)
        {
            switch (mode)
            {
                case ZMH.AB:
                case ZMH.BB:
                    if (this.SyncState == RJK.GB)
                    {
                        return new GMK(true, callback, state);
                    }
                    return this.KB(callback, state);

                case ZMH.CB:
                    return this.AB(callback, state);
            }
            throw new ArgumentOutOfRangeException(WDG.I(68648));
        }

        /// <summary>
        /// Returns null for every mode and queues no work.
        /// </summary>
        public MMK CB(ZMH mode, BKK callback, object state)
        {
            return null;
        }

        /// <summary>
        /// Starts from Video and changes it only by category. For example, Music gives Audio, and
        /// Podcast gives Audio only when mediaType is Audio, so Podcast with AudioVideo stays
        /// Video. HomeVideo and any category not listed also stay Video, and mediaType is read only
        /// for Podcast and iTunesUInversity.
        /// </summary>
        public OIH RI(ZALRELIN.Device.MediaType mediaType, ZALRELIN.Device.MediaCategoryType category)
        {
            ZALRELIN.Device.MediaType type = ZALRELIN.Device.MediaType.Video;
            switch (category)
            {
                case ZALRELIN.Device.MediaCategoryType.Music:
                case ZALRELIN.Device.MediaCategoryType.Audiobook:
                    type = ZALRELIN.Device.MediaType.Audio;
                    break;

                case ZALRELIN.Device.MediaCategoryType.Movie:
                case ZALRELIN.Device.MediaCategoryType.MusicVideo:
                case ZALRELIN.Device.MediaCategoryType.TVShow:
                case ZALRELIN.Device.MediaCategoryType.MovieRental:
                    type = ZALRELIN.Device.MediaType.Video;
                    break;

                case ZALRELIN.Device.MediaCategoryType.Podcast:
                case ZALRELIN.Device.MediaCategoryType.iTunesUInversity:
                    if (mediaType == ZALRELIN.Device.MediaType.Audio)
                    {
                        type = ZALRELIN.Device.MediaType.Audio;
                    }
                    break;
            }
            // The chosen type is combined with the device's screen size and UFE.Standard; HB makes
            // the same call with Video fixed.
            return MYH.AB(this.oq.NC.ScreenSize, type, UFE.Standard);
        }

        /// <summary>
        /// Returns a shared extension array by category. Categories not listed, such as HomeVideo,
        /// get a new empty array on each call rather than null.
        /// </summary>
        public string[] QI(ZALRELIN.Device.MediaCategoryType category)
        {
            switch (category)
            {
                case ZALRELIN.Device.MediaCategoryType.Music:
                case ZALRELIN.Device.MediaCategoryType.Audiobook:
                    return SCG.I;

                case ZALRELIN.Device.MediaCategoryType.Podcast:
                case ZALRELIN.Device.MediaCategoryType.iTunesUInversity:
                    return LBG.I;

                case ZALRELIN.Device.MediaCategoryType.Movie:
                case ZALRELIN.Device.MediaCategoryType.MusicVideo:
                case ZALRELIN.Device.MediaCategoryType.TVShow:
                case ZALRELIN.Device.MediaCategoryType.MovieRental:
                    return ECG.I;
            }
            return new string[0];
        }

        /// <summary>
        /// Base disposal runs first. The object from base.GZ is then disposed, only on the explicit
        /// dispose path and only when it is non-null.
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
        /// Queues a CloseTask through ot.BB, the same call that saves and AB's sync-only path use.
        /// </summary>
        public MMK DN(BKK callback, object state)
        {
            CloseTask task = new CloseTask(this, callback, state);
            this.ot.BB(task);
            return task;
        }

        private LoadTask CreateLoadTask(BKK callback, object state)
        {
            return new LoadTask(this, callback, state);
        }

        /// <summary>
        /// SyncState is set to RJK.I before queueing, so callers see that value until the LoadTask
        /// ends with RJK.GB, RJK.KB or RJK.Z. Loads go to os, not ot.
        /// </summary>
        public MMK KB(BKK callback, object state)
        {
            this.syncState = RJK.I;
            LoadTask task = this.CreateLoadTask(callback, state);
            this.os.BB(task);
            return task;
        }

        public MMK LB(BKK callback, object state)
        {
            return this.LB(callback, null, state);
        }

        /// <summary>
        /// The two overloads differ only in options. The shorter one passes null, which
        /// CreateSaveTask forwards unchanged to every change.
        /// </summary>
        public MMK LB(BKK callback, DKK options, object state)
        {
            UWF task = this.CreateSaveTask(callback, options, state);
            this.ot.BB(task);
            return task;
        }

        /// <summary>
        /// Changes are read from the item list when the task is built, not when it runs, so edits
        /// made after this call wait for a later save. Each changed item adds one child task from
        /// its GZ(options, state).
        /// </summary>
        private UWF CreateSaveTask(BKK callback, DKK options, object state)
        {
            UWF task = new UWF(callback, state);
            // The start and end events call base.GZ.Z() and base.GZ.AB(), so the children's store
            // work sits between that pair.
            task.UC += new EventHandler(this.OnSaveStarted);
            task.TC += new EventHandler(this.OnSaveCompleted);
            QBG[] changes = this.items.GetChanges();
            foreach (QBG item in changes)
            {
                task.UF(item.CreateSaveTask(options, state));
            }
            return task;
        }

        private void OnSaveCompleted(object sender, EventArgs e)
        {
            base.GZ.AB();
        }

        private void OnSaveStarted(object sender, EventArgs e)
        {
            base.GZ.Z();
        }

        /// <summary>
        /// Fixed at 50 whatever the device or contents.
        /// </summary>
        public int ZM
        {
            get
            {
                return 50;
            }
        }

        public VJK OB
        {
            get
            {
                return VJK.GB;
            }
        }

        public JJH IB
        {
            get
            {
                return JJH.CB;
            }
        }

        /// <summary>
        /// Builds the category collection on first access and returns the same instance afterwards.
        /// </summary>
        internal RBG PI
        {
            get
            {
                if (this.categories == null)
                {
                    this.categories = new RBG(this);
                }
                return this.categories;
            }
        }

        public KJH OI
        {
            get
            {
                return this.items;
            }
        }

        public SJK PB
        {
            get
            {
                return base.GZ.GC;
            }
        }

        public LNH SI
        {
            get
            {
                return this.lists;
            }
        }

        public YNH UI
        {
            get
            {
                return this.firstGroups;
            }
        }

        public YNH VI
        {
            get
            {
                return this.secondGroups;
            }
        }

        public YNH WI
        {
            get
            {
                return this.thirdGroups;
            }
        }

        public RJK SyncState
        {
            get
            {
                return this.syncState;
            }
        }

        /// <summary>
        /// Taken from the item list's HZ value rather than kept in this class.
        /// </summary>
        public int SyncVersion
        {
            get
            {
                return this.items.HZ;
            }
        }

        /// <summary>
        /// Queues a UsageTask on os. The totals appear in GN only after that task finishes; until
        /// then GN returns the previous KYF.
        /// </summary>
        public MMK UY(BKK callback)
        {
            UsageTask task = new UsageTask(this, callback);
            this.os.BB(task);
            return task;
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
                return MYH.AB(this.oq.NC.ScreenSize, ZALRELIN.Device.MediaType.Video, UFE.Standard);
            }
        }

        public KYF GN
        {
            get
            {
                return this.usage;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to PI, so both paths share the lazily built RBG.
        /// </summary>
        LJH HJH.PI
        {
            get
            {
                return this.PI;
            }
        }

        /// <summary>
        /// Movie and HomeVideo both map to XYF.BB, so the result cannot tell these
        /// two apart. Categories not listed throw InvalidCastException, and that exception also
        /// reaches JB and UsageTask for such categories.
        /// </summary>
        public static XYF GZ(ZALRELIN.Device.MediaCategoryType category)
        {
            switch (category)
            {
                case ZALRELIN.Device.MediaCategoryType.Music:
                    return XYF.AB;

                case ZALRELIN.Device.MediaCategoryType.Movie:
                case ZALRELIN.Device.MediaCategoryType.HomeVideo:
                    return XYF.BB;

                case ZALRELIN.Device.MediaCategoryType.Podcast:
                    return XYF.CB;

                case ZALRELIN.Device.MediaCategoryType.iTunesUInversity:
                    return XYF.EB;

                case ZALRELIN.Device.MediaCategoryType.MusicVideo:
                    return XYF.FB;

                case ZALRELIN.Device.MediaCategoryType.TVShow:
                    return XYF.GB;

                case ZALRELIN.Device.MediaCategoryType.Audiobook:
                    return XYF.DB;

                case ZALRELIN.Device.MediaCategoryType.MovieRental:
                    return XYF.IB;
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// This reverses GZ but does not round-trip: HomeVideo maps to XYF.BB and back to Movie.
        /// XYF.IB maps to MovieRental, and any other kind, including XYF.Z,
        /// throws InvalidCastException.
        /// </summary>
        public static ZALRELIN.Device.MediaCategoryType HZ(XYF kind)
        {
            switch (kind)
            {
                case XYF.AB:
                    return ZALRELIN.Device.MediaCategoryType.Music;

                case XYF.BB:
                    return ZALRELIN.Device.MediaCategoryType.Movie;

                case XYF.CB:
                    return ZALRELIN.Device.MediaCategoryType.Podcast;

                case XYF.DB:
                    return ZALRELIN.Device.MediaCategoryType.Audiobook;

                case XYF.EB:
                    return ZALRELIN.Device.MediaCategoryType.iTunesUInversity;

                case XYF.FB:
                    return ZALRELIN.Device.MediaCategoryType.MusicVideo;

                case XYF.GB:
                    return ZALRELIN.Device.MediaCategoryType.TVShow;

                case XYF.IB:
                    return ZALRELIN.Device.MediaCategoryType.MovieRental;
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// Values other than Z, AB and BB fall back to NoDataType instead of throwing, unlike the
        /// two category mappings above.
        /// </summary>
        public static ZALRELIN.Device.MediaType GZ(YYF kind)
        {
            switch (kind)
            {
                case YYF.Z:
                    return ZALRELIN.Device.MediaType.Audio;

                case YYF.AB:
                    return ZALRELIN.Device.MediaType.Video;

                case YYF.BB:
                    return ZALRELIN.Device.MediaType.AudioVideo;
            }
            return ZALRELIN.Device.MediaType.NoDataType;
        }

        /// <summary>
        /// Queues an OpenTask with KFG.I as callback and returns true at once, before the task has
        /// run, so the result says nothing about the outcome.
        /// </summary>
        public bool AN()
        {
            OpenTask task = new OpenTask(this, KFG.I);
            this.ot.BB(task);
            return true;
        }

        /// <summary>
        /// Ends a batch that AN opened without a save of its own: the database's group is closed, which
        /// writes what was changed in it (the database keeps no other way to end it).
        /// </summary>
        public void BN()
        {
            CloseTask task = new CloseTask(this, KFG.I, BFG.I);
            this.ot.BB(task);
        }

        private class OpenTask : TWF
        {
            private LBG owner;

            public OpenTask(LBG owner, BKK callback) : base(owner, null, callback)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The cast to CBG is needed because LBG declares static methods named GZ, so owner.GZ
            /// would resolve to that method group instead of the base member. NC is called as soon
            /// as Z() returns.
            /// </summary>
            protected override void YC()
            {
                ((CBG) this.owner).GZ.Z();
                base.NC();
            }
        }

        private class CloseTask : TWF
        {
            private LBG owner;

            public CloseTask(LBG owner, BKK callback, object state) : base(owner, state, callback)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls AB() on the base GZ member, the counterpart of OpenTask's Z(), and then
            /// completes.
            /// </summary>
            protected override void YC()
            {
                ((CBG) this.owner).GZ.AB();
                base.NC();
            }
        }

        /// <summary>
        /// Scans a fixed folder under the first entry of device.AC.ZD.XU.EC for files that match
        /// FindFiles' patterns. Each readable file is added as an item to the list obtained from
        /// CYF.I.
        /// </summary>
        private class ImportTask : TWF
        {
            private LBG owner;

            public ImportTask(LBG owner, BKK callback, object state) : base(owner, state, callback)
            {
                this.owner = owner;
            }

            protected override void YC()
            {
                LYF device = this.owner.oq;
                // With no entries nothing is scanned, but NC still runs at the end.
                if (device.NC.XU.EC.Length > 0)
                {
                    string root = device.NC.XU.EC[0].RootDirectory.Name;
                    // The folder name is a fixed string combined with the entry's root directory
                    // name.
                    string path = Path.Combine(root, WDG.I(9983));
                    string[] files = this.FindFiles(path);
                    if ((files != null) && (files.Length > 0))
                    {
                        RXF list;
                        // Items are added only when CYF.I succeeds and hands back a list;
                        // otherwise the found files are not used.
                        if (CYF.I(1, device.PC.JB, string.Empty, device.PC.FB, out list))
                        {
                            double step = 100.0 / ((double) files.Length);
                            int factor = 1;
                            // Ids start at YXF.I() and rise by one for every file, including files
                            // that ReadItem rejects, so each file gets a distinct id and failed
                            // reads leave gaps. For example, a start of 100 with three files, the
                            // second unreadable, gives items 100 and 102.
                            long id = YXF.I();
                            // One names list is shared by every VXF.I call in this run, so it
                            // builds up across files.
                            List<string> names = new List<string>();
                            foreach (string file in files)
                            {
                                WXF item = this.ReadItem(id, file, root, names);
                                if (item != null)
                                {
                                    CYF.I(list, (AZF) item, item.TK);
                                }
                                base.LC((int) (factor++ * step));
                                id++;
                            }
                        }
                    }
                }
                base.NC();
            }

            /// <summary>
            /// Searches the folder and all its subfolders once per pattern and joins the results in
            /// pattern order. Returns null when the folder is missing or a search throws, and the
            /// exception is logged through OUK.I. The caller treats null and an empty array the
            /// same.
            /// </summary>
            private string[] FindFiles(string folder)
            {
                try
                {
                    if (Directory.Exists(folder))
                    {
                        List<string> list = new List<string>();
                        string[] patterns = new string[] { WDG.I(68783), WDG.I(68794), WDG.I(68805), WDG.I(68816), WDG.I(68827), WDG.I(68838), WDG.I(68849), WDG.I(68860), WDG.I(68871) };
                        foreach (string pattern in patterns)
                        {
                            string[] files = Directory.GetFiles(folder, pattern, SearchOption.AllDirectories);
                            if ((files != null) && (files.Length > 0))
                            {
                                list.AddRange(files);
                            }
                        }
                        return list.ToArray();
                    }
                }
                catch (Exception exception)
                {
                    OUK.I(WDG.I(68882), exception);
                }
                return null;
            }

            /// <summary>
            /// Opens the file read-only and sets WC to id before VXF.I fills in the rest, with
            /// XYF.Z as kind. The bitmap output is not kept. Any exception is logged and yields
            /// null, which the caller skips.
            /// </summary>
            private WXF ReadItem(long id, string path, string root, List<string> names)
            {
                string filename;
                Bitmap bitmap;
                try
                {
                    filename = Path.GetFileName(path);
                    WXF item = new WXF();
                    item.WC = id;
                    using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        VXF.I(item, filename, stream, XYF.Z, root, names, out bitmap);
                        stream.Close();
                    }
                    return item;
                }
                catch (Exception exception)
                {
                    OUK.I(WDG.I(68740), exception);
                }
                return null;
            }
        }

        private class LoadTask : TWF
        {
            private LBG owner;

            public LoadTask(LBG owner, BKK callback, object state) : base(owner, state, callback)
            {
                this.owner = owner;
            }

            protected override void YC()
            {
                DZF database = ((CBG) this.owner).GZ;
                // RC is set before the early exits below.
                base.RC = AKK.I;
                // When database.BB is true, the items stay as they are and SyncState becomes
                // RJK.GB without any records being read.
                if (database.HasPendingCommits)
                {
                    this.owner.syncState = RJK.GB;
                    base.NC();
                    return;
                }
                // The same progress object goes to the PYF.I call and to both QWF.I checkpoints
                // below.
                WWF progress = new WWF(this, 2);
                // If PYF.I fails, the task completes and SyncState becomes RJK.KB, with the
                // current items untouched.
                if (!((PYF) database).I(progress))
                {
                    this.owner.syncState = RJK.KB;
                    base.NC();
                    return;
                }
                if (database != null)
                {
                    // database.CB() pairs with database.DB() in the finally block, so DB runs on
                    // every exit from the try, including the checkpoint returns.
                    database.CB();
                }
                try
                {
                    object syncRoot = ((System.Collections.ICollection) this.owner.items).SyncRoot;
                    // Holding SyncRoot for the whole rebuild keeps code that also locks it from
                    // seeing the list between the clear and the refill.
                    lock (syncRoot)
                    {
                        Dictionary<long, QBG> localItems = new Dictionary<long, QBG>();
                        Dictionary<long, QBG> pendingItems = new Dictionary<long, QBG>();
                        // Flagged items are collected before the clear. An item with both bits
                        // goes into both dictionaries. Two flagged items that share a WC make
                        // Dictionary.Add throw ArgumentException, which the catch turns into
                        // RJK.KB.
                        for (int index = this.owner.items.Count - 1; index >= 0; index--)
                        {
                            QBG existing = (QBG) this.owner.items[index];
                            if (((int) existing.XC & 8) == 8)
                            {
                                localItems.Add(existing.WC, existing);
                            }
                            if (((int) existing.XC & 32) == 32)
                            {
                                pendingItems.Add(existing.WC, existing);
                            }
                        }
                        // The list and all three group collections are emptied only after the
                        // flagged items are held in the dictionaries.
                        this.owner.items.ListClear();
                        this.owner.secondGroups.Clear();
                        this.owner.firstGroups.Clear();
                        this.owner.thirdGroups.Clear();
                        // These per-run name sets let AddGroup add each name once, across the
                        // record pass and both flagged passes.
                        Dictionary<string, string> firstNames = new Dictionary<string, string>();
                        Dictionary<string, string> secondNames = new Dictionary<string, string>();
                        Dictionary<string, string> thirdNames = new Dictionary<string, string>();
                        XYF kind = database.EC();
                        AZF[] records = database.HB(kind);
                        // At this checkpoint the list is empty. When QWF.I returns true, the run
                        // stops with SyncState RJK.Z, and the finally block still calls DB.
                        if (QWF.I(progress, 10))
                        {
                            progress.UF();
                            this.owner.syncState = RJK.Z;
                            return;
                        }
                        foreach (AZF record in records)
                        {
                            // A record whose WC matches a flagged item is skipped, so the
                            // in-memory item replaces it. For example, records 1, 2 and 3 with
                            // item 2 flagged in bit 8 give new items for 1 and 3 and keep the
                            // existing item 2.
                            if (!pendingItems.ContainsKey(record.WC) && !localItems.ContainsKey(record.WC))
                            {
                                QBG item = new QBG(record);
                                this.owner.items.Add(item);
                                item.YQ();
                                this.AddGroup(record.UK, firstNames, this.owner.firstGroups);
                                this.AddGroup(record.VK, secondNames, this.owner.secondGroups);
                                this.AddGroup(record.WK, thirdNames, this.owner.thirdGroups);
                            }
                        }
                        // By this checkpoint the records are loaded but the flagged items are not
                        // yet back, so a stop here leaves them out.
                        if (QWF.I(progress, 60))
                        {
                            progress.UF();
                            this.owner.syncState = RJK.Z;
                            return;
                        }
                        // Flagged items return after the records unless BU equals YVD.BB, in which
                        // case they are left out, along with their group names.
                        foreach (KeyValuePair<long, QBG> pair in localItems)
                        {
                            if (pair.Value.BU != YVD.BB)
                            {
                                this.owner.items.ListAdd(pair.Value);
                                this.AddGroup(pair.Value.UK, firstNames, this.owner.firstGroups);
                                this.AddGroup(pair.Value.VK, secondNames, this.owner.secondGroups);
                                this.AddGroup(pair.Value.WK, thirdNames, this.owner.thirdGroups);
                            }
                        }
                        foreach (KeyValuePair<long, QBG> pendingPair in pendingItems)
                        {
                            if (pendingPair.Value.BU != YVD.BB)
                            {
                                this.owner.items.ListAdd(pendingPair.Value);
                                this.AddGroup(pendingPair.Value.UK, firstNames, this.owner.firstGroups);
                                this.AddGroup(pendingPair.Value.VK, secondNames, this.owner.secondGroups);
                                this.AddGroup(pendingPair.Value.WK, thirdNames, this.owner.thirdGroups);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any failure in the rebuild is logged with the exception message and sets the
                    // result to AKK.BB and SyncState to RJK.KB. Items added before the failure
                    // stay in the list.
                    OUK.I(string.Format(WDG.I(68927), exception.Message), NUK.CB);
                    base.UF = AKK.BB;
                    this.owner.syncState = RJK.KB;
                    base.NC();
                    return;
                }
                finally
                {
                    if (database != null)
                    {
                        database.DB();
                    }
                }
                // Reached only when the try finishes without a checkpoint stop.
                this.owner.syncState = RJK.GB;
                base.NC();
            }

            protected override void SC(EventArgs e)
            {
                int count = ((TVD) this.owner.items).GZ();
                base.SC(e);
            }

            /// <summary>
            /// Skips null or empty names and names already in known, so each group name appears
            /// once per load. The dictionary's default comparison is case-sensitive: Rock and rock
            /// give two groups, while Rock twice gives one. New groups get id 0.
            /// </summary>
            private void AddGroup(string name, Dictionary<string, string> known, YCG groups)
            {
                string existing;
                if (!(string.IsNullOrEmpty(name) || known.TryGetValue(name, out existing)))
                {
                    known.Add(name, name);
                    ZCG item = new ZCG(0L, name);
                    groups.JB(item);
                }
            }
        }

        /// <summary>
        /// SyncState is set to RJK.AB while YC runs and is settled in SC from the task's result.
        /// </summary>
        private class SyncTask : TWF
        {
            private LBG owner;
            private LYF device;

            public SyncTask(LBG owner, BKK callback, object state) : base(owner, state, callback)
            {
                // Rejects a null owner before owner.oq is read.
                if (owner == null)
                {
                    throw new ArgumentNullException(WDG.I(68994));
                }
                this.owner = owner;
                this.device = owner.oq;
            }

            protected override void YC()
            {
                // The lists and all three group collections are emptied before any store call.
                this.owner.syncState = RJK.AB;
                this.owner.lists.ListClear();
                this.owner.secondGroups.Clear();
                this.owner.firstGroups.Clear();
                this.owner.thirdGroups.Clear();
                this.owner.lists.Clear();
                DZF database = ((CBG) this.owner).GZ;
                try
                {
                    // Z() here and AB() in the finally block bracket the store calls, so AB runs
                    // even if one of them throws.
                    database.Z();
                    foreach (CZF entry in database.QB())
                    {
                        // Entries whose GB is false go to WB with PWF.UF before GB runs on the
                        // kind from EC(); the task itself is passed to GB.
                        if (!entry.GB)
                        {
                            database.WB(entry.I, PWF.UF);
                        }
                    }
                    database.GB(database.EC(), this);
                }
                finally
                {
                    database.AB();
                }
            }

            protected override void SC(EventArgs e)
            {
                // On AKK.I the list changes are accepted and SyncState becomes RJK.GB. Any other
                // result sets RJK.KB and accepts nothing.
                if (base.UF == AKK.I)
                {
                    this.owner.syncState = RJK.GB;
                    this.owner.lists.AcceptChanges();
                    this.owner.lists.AcceptChanges();
                }
                else
                {
                    this.owner.syncState = RJK.KB;
                }
                base.SC(e);
            }
        }

        private class UsageTask : TWF
        {
            private LBG owner;

            public UsageTask(LBG owner, BKK callback) : base(owner, null, callback)
            {
                this.owner = owner;
            }

            protected override void YC()
            {
                int count = 0;
                long size = 0L;
                DZF database = ((CBG) this.owner).GZ;
                ((PYF) database).I(new PWF());
                // Sums count and size over every category in PI. For example, categories with 10
                // items totalling 2,000 bytes and 5 items totalling 1,000 bytes give 15 items and
                // 3,000 bytes. A category whose CJ has no XYF mapping makes GZ throw
                // InvalidCastException.
                foreach (SBG category in this.owner.PI)
                {
                    int categoryCount;
                    long categorySize;
                    database.EB(out categoryCount, LBG.GZ(category.CJ));
                    database.FB(out categorySize, LBG.GZ(category.CJ), new PWF());
                    count += categoryCount;
                    size += categorySize;
                }
                // usage is replaced only after every category has been read, so GN never shows a
                // partial sum.
                this.owner.usage = new KYF(count, size);
                base.NC();
            }
        }
    }
}
