/*
 * Represents one track, keeping its data in a UCG record (base.AQ) plus its own flags. An item
 * built from a path is new and carries flag HZ. An item built from an AZF copies its fields and
 * keeps the AZF, so UCG.EB can write edits back into that same record. Saving runs a SaveTask
 * whose action depends on the item's BU. An upload started by WB sets JZ, and until it ends
 * CreateSaveTask hands back that same task. File access, thumbnails and saves all go through
 * Library, so the item must belong to a TCG first.
 */
namespace A {
    using System;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Runtime.CompilerServices;
    using ZALRELIN;
    using ZALRELIN.Device;

    internal class XCG : VVD<XCG.UCG>, XNH, ZIH, YIH, XIH, WIH, XVD, YJK, BJH, DNH
    {
        /// <summary>
        /// HZ marks an item created from a path and JZ an upload in progress; SaveTask.SC clears
        /// both.
        /// </summary>
        private DJH flags;
        private TCG list;
        private SaveTask saveTask;

        public XCG()
        {
            base.AQ = new UCG();
        }

        /// <summary>
        /// Example: "C:\Music\song.mp3" gives sc "song", Z "song.mp3" and AB ".mp3" with the dot
        /// kept, whereas UCG(AZF) strips the dot to "mp3".
        /// </summary>
        public XCG(string path, MediaCategoryType category)
        {
            base.AQ = new UCG();
            base.AQ.sc = Path.GetFileNameWithoutExtension(path);
            base.AQ.Z = Path.GetFileName(path);
            base.AQ.AB = Path.GetExtension(path);
            base.AQ.sh = category;
            base.AQ.BB = path;
            this.flags = DJH.HZ;
        }

        public XCG(AZF track)
        {
            this.TD(track);
        }

        /// <summary>
        /// While JZ is set, this returns null and starts nothing, so only one upload runs per item.
        /// se is taken from the source's MB, and the cast throws if source is not a YXJ.
        /// </summary>
        public MMK WB(ZYJ source, BKK callback, object asyncState)
        {
            if ((this.flags & DJH.JZ) == DJH.JZ)
            {
                return null;
            }
            base.AQ.se = ((YXJ) source).MB;
            this.flags |= DJH.JZ;
            this.saveTask = new SaveTask(this, source, callback, asyncState);
            ((CBG) this.Library).HZ.BB(this.saveTask);
            return this.saveTask;
        }

        /// <summary>
        /// The thumbnail is requested at the given size through ThumbnailTask.
        /// </summary>
        public MMK YB(VYJ target, Size size, BKK callback, object asyncState)
        {
            ThumbnailTask task = new ThumbnailTask(this, target, callback, asyncState);
            task.size = size;
            ((CBG) this.Library).GZ.BB(task);
            return task;
        }

        public MMK XB(ZYJ source, BKK callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public MMK EC(VYJ target, BKK callback, object asyncState)
        {
            return JZF.Z(((CBG) this.Library).GZ.PC.TB, this.NC, target, callback, asyncState);
        }

        public Stream FC(PUK mode, FileOptions options)
        {
            return ((CBG) this.Library).GZ.MC.DB(this.NC, mode, options);
        }

        public MMK LB(DKK callback, object asyncState)
        {
            RWF task = this.CreateSaveTask(callback, asyncState);
            ((CBG) this.Library).HZ.BB(task);
            return task;
        }

        /// <summary>
        /// While an upload is pending, the existing task is returned with its callback replaced by
        /// this one. Otherwise a new SaveTask without a source is made.
        /// </summary>
        internal RWF CreateSaveTask(DKK callback, object asyncState)
        {
            if ((this.flags & DJH.JZ) == DJH.JZ)
            {
                this.saveTask.Callback = callback;
                return this.saveTask;
            }
            return new SaveTask(this, callback, asyncState);
        }

        /// <summary>
        /// Replaces the whole record, so any unsaved edits in the old one are lost.
        /// </summary>
        public void TD(AZF track)
        {
            base.AQ = new UCG(track);
        }

        public void TD(long id)
        {
            base.AQ.I = id;
        }

        public double RK
        {
            get
            {
                return base.AQ.sd;
            }
        }

        public string DD
        {
            get
            {
                return base.AQ.CB;
            }
        }

        public string UK
        {
            get
            {
                return base.AQ.sk;
            }
            set
            {
                base.AQ.sk = value;
            }
        }

        public string VK
        {
            get
            {
                return base.AQ.DB;
            }
            set
            {
                base.AQ.DB = value;
            }
        }

        public string WK
        {
            get
            {
                return base.AQ.FB;
            }
            set
            {
                base.AQ.FB = value;
            }
        }

        public int XK
        {
            get
            {
                return base.AQ.sl;
            }
            set
            {
                base.AQ.sl = value;
            }
        }

        public string GC
        {
            get
            {
                return base.AQ.sc;
            }
            set
            {
                base.AQ.sc = value;
            }
        }

        public string JC
        {
            get
            {
                return base.AQ.Z;
            }
        }

        public string NC
        {
            get
            {
                return base.AQ.BB;
            }
        }

        public string LC
        {
            get
            {
                return base.AQ.AB;
            }
        }

        public long SC
        {
            get
            {
                return base.AQ.se;
            }
        }

        public DateTime PC
        {
            get
            {
                return base.AQ.si;
            }
        }

        public DateTime BD
        {
            get
            {
                return base.AQ.sj;
            }
        }

        public CJH CD
        {
            get
            {
                return base.AQ.sf;
            }
        }

        public MediaType AD
        {
            get
            {
                return base.AQ.sg;
            }
        }

        public DJH XC
        {
            get
            {
                return this.flags;
            }
        }

        public MediaCategoryType TK
        {
            get
            {
                return base.AQ.sh;
            }
        }

        public long WC
        {
            get
            {
                return base.AQ.I;
            }
        }

        object DNH.WC
        {
            get
            {
                return base.AQ.I;
            }
        }

        /// <summary>
        /// Throws NullReferenceException until TCG.RJ has set list.
        /// </summary>
        public SCG Library
        {
            get
            {
                return this.list.GZ;
            }
        }

        public TCG GZ
        {
            get
            {
                return this.list;
            }
            internal set
            {
                this.list = value;
            }
        }

        /// <summary>
        /// A field-by-field copy of a track. record stays null unless the instance is built from an
        /// AZF.
        /// </summary>
        public class UCG : WVD
        {
            public long I;
            public string sc;
            public string Z;
            public string AB;
            public string BB;
            public string CB = string.Empty;
            public double sd;
            public long se;
            public CJH sf = CJH.I;
            public MediaType sg = MediaType.Media;
            public MediaCategoryType sh = MediaCategoryType.Music;
            public DateTime si;
            public DateTime sj;
            public string DB;
            public string sk;
            public string FB;
            public int sl;
            private AZF record;

            public UCG()
            {
            }

            public UCG(AZF track)
            {
                this.CB = string.Empty;
                this.sf = CJH.I;
                this.sg = MediaType.Media;
                this.sh = MediaCategoryType.Music;
                this.I = track.WC;
                this.sc = track.GE;
                this.BB = track.NC;
                this.Z = Path.GetFileName(this.BB);
                // Example: "a/b.mp3" gives "mp3"; a path with no extension gives an empty string.
                this.AB = Path.GetExtension(this.BB).TrimStart(new char[] { '.' });
                // Example: a track.RK of 215500 gives sd 215.5, and EB multiplies by 1000 and
                // rounds, which gives back 215500.
                this.sd = ((double) track.RK) / 1000.0;
                this.se = track.GZ;
                this.si = track.PC;
                this.sj = track.BD;
                this.DB = track.VK;
                this.sk = track.UK;
                this.FB = track.WK;
                this.sl = track.XK;
                this.record = track;
                // sh was set to Music above and is overwritten here with the mapping of track.TK.
                this.sh = LBG.HZ(track.TK);
            }

            /// <summary>
            /// Writes the edits into the kept AZF and returns that same object, so it needs a UCG
            /// built from an AZF; otherwise record is null and this throws. se is cast to int, so
            /// values above int.MaxValue lose their high bits. PC is always set to now. The tag
            /// strings are copied only when non-null, so null keeps the record's value while an
            /// empty string overwrites it.
            /// </summary>
            public AZF EB(YVD state)
            {
                this.record.GE = this.sc;
                this.record.NC = this.BB;
                this.record.RK = (int) Math.Round(this.sd * 1000.0);
                this.record.GZ = (int) this.se;
                this.record.PC = DateTime.Now;
                this.record.GE = this.sc;
                if (this.DB != null)
                {
                    this.record.VK = this.DB;
                }
                if (this.sk != null)
                {
                    this.record.UK = this.sk;
                }
                if (this.FB != null)
                {
                    this.record.WK = this.FB;
                }
                this.record.XK = this.sl;
                return this.record;
            }
        }

        private class SaveTask : TWF
        {
            private XCG item;
            private ZYJ source;
            private DKK callback;
            private FKK result;

            public SaveTask(XCG item, ZYJ source, BKK callback, object asyncState) : base(item, asyncState, callback)
            {
                this.item = item;
                this.source = source;
            }

            /// <summary>
            /// Used for list saves. The base gets KFG.I, and the DKK callback is invoked from SC
            /// along with the result.
            /// </summary>
            public SaveTask(XCG item, DKK callback, object asyncState) : base(item, asyncState, KFG.I)
            {
                if (item == null)
                {
                    throw new ArgumentNullException(WDG.I(4083));
                }
                this.item = item;
                this.callback = callback;
            }

            private DZF GetDatabase()
            {
                return ((CBG) this.item.Library).GZ;
            }

            /// <summary>
            /// BU chooses the action. YVD.AB adds the file through OB with source. YVD.DB calls KB
            /// for a non-zero id and reports FKK.HZ. YVD.HZ writes the record back through JB and
            /// reports FKK.GZ. A
            /// failed KB or JB sets a looked-up message and AKK.GZ. Any other state completes at
            /// once with NC.
            /// </summary>
            protected override void YC()
            {
                DZF database = this.GetDatabase();
                switch (this.item.BU)
                {
                    case YVD.AB:
                        database.OB(this.item.WC, this.item.GC, this.item.JC, this.item.NC, this.source, LBG.GZ(this.item.TK), this);
                        break;

                    case YVD.DB:
                        if (this.item.WC != 0L)
                        {
                            if (!database.KB(this.item.WC, this))
                            {
                                base.ErrorMessage = WDG.I(69184);
                                base.UF = AKK.GZ;
                            }
                        }
                        this.result = FKK.HZ;
                        break;

                    case YVD.HZ:
                        this.result = FKK.GZ;
                        if (this.item.WC != 0L)
                        {
                            if (!database.JB(this.item.AQ.EB(this.item.BU), this))
                            {
                                base.ErrorMessage = WDG.I(69184);
                                base.UF = AKK.GZ;
                            }
                            break;
                        }
                        break;

                    default:
                        base.NC();
                        break;
                }
            }

            protected override void SC(EventArgs e)
            {
                // Both flags are cleared whatever the outcome, so WB can start a new upload even
                // after a failed one.
                this.item.flags &= ~(DJH.HZ | DJH.JZ);
                if (base.RC == AKK.AB)
                {
                    // After a successful add, PB gives the new id. The record read back with IB
                    // replaces the item's data when it is found.
                    if (this.item.BU == YVD.AB)
                    {
                        DZF database = this.GetDatabase();
                        long newId = -1L;
                        database.PB(this.item.WC, XYF.AB, out newId);
                        AZF track = database.IB(newId);
                        if (track != null)
                        {
                            this.item.TD(track);
                        }
                    }
                    this.item.YQ();
                }
                // The DKK callback runs before base.SC; result stays unset when no case assigned
                // it.
                if (this.callback != null)
                {
                    this.callback(this, new EKK(base.AsyncState, this, base.UF, 0, base.ErrorMessage, this.result));
                }
                base.SC(e);
            }

            public DKK Callback
            {
                get
                {
                    return this.callback;
                }
                set
                {
                    this.callback = value;
                }
            }
        }

        private class ThumbnailTask : TWF
        {
            private XCG item;
            private VYJ target;
            internal Size size;

            public ThumbnailTask(XCG item, VYJ target, BKK callback, object asyncState) : base(item, asyncState, callback)
            {
                if ((item == null) || (target == null))
                {
                    throw new ArgumentNullException();
                }
                this.item = item;
                this.target = target;
            }

            /// <summary>
            /// Asks the database's LB for the thumbnail of this item's id, passing the task itself.
            /// </summary>
            protected override void YC()
            {
                ((CBG) this.item.Library).GZ.LB(this.item.WC, this.target, this.size.Width, this.size.Height, this);
            }
        }
    }
}
