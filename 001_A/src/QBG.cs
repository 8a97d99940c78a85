/*
 * An item of a device's media library other than its music (LBG's, readable iPodTrack): its record
 * (a copy of the database's track, which it writes its edits back into), its flags, and its save,
 * which deletes or updates the track in the database by the item's state.
 */
namespace A {
    using System;
    using System.IO;
    using ZALRELIN.Device;

    internal class QBG : VVD<XCG.UCG>, ZIH, DNH
    {
        private DJH flags;
        private MBG list;

        public QBG(AZF record)
        {
            base.AQ = new XCG.UCG(record);
        }

        /// <summary>A new item: its name, and the category its file is of.</summary>
        public QBG(string name, MediaCategoryType category)
        {
            base.AQ.sc = Path.GetFileNameWithoutExtension(name);
            base.AQ.Z = Path.GetFileName(name);
            base.AQ.AB = Path.GetExtension(name);
            base.AQ.sh = category;
            base.AQ.BB = name;
            this.flags = DJH.HZ;
        }

        public void TD(long id)
        {
            base.AQ.I = id;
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
            get { return base.AQ.BB; }
        }

        public string UK
        {
            get { return base.AQ.sk; }
        }

        public string VK
        {
            get { return base.AQ.DB; }
        }

        public string WK
        {
            get { return base.AQ.FB; }
        }

        public DJH XC
        {
            get { return this.flags; }
        }

        /// <summary>The list it is in (MBG sets it).</summary>
        public MBG GZ
        {
            get { return this.list; }
            internal set { this.list = value; }
        }

        internal RWF CreateSaveTask(DKK callback, object state)
        {
            return new SaveTask(this, callback, state);
        }

        /// <summary>Deletes (YVD.DB) or updates (YVD.HZ) the item's track; other states need nothing.</summary>
        private class SaveTask : TWF
        {
            private readonly QBG item;
            private readonly DKK callback;
            private FKK result;

            public SaveTask(QBG item, DKK callback, object state) : base(item, state, KFG.I)
            {
                this.item = item;
                this.callback = callback;
            }

            protected override void YC()
            {
                DZF database = ((CBG) this.item.list.GZ).GZ;
                bool waiting = false;
                switch (this.item.BU)
                {
                    case YVD.DB:
                        this.result = FKK.HZ;
                        waiting = this.item.WC != 0L && database.KB(this.item.WC, this);
                        break;

                    case YVD.HZ:
                        this.result = FKK.GZ;
                        waiting = this.item.WC != 0L && database.JB(this.item.AQ.EB(this.item.BU), this);
                        break;
                }
                if (!waiting)
                {
                    base.NC();
                }
            }

            protected override void SC(EventArgs e)
            {
                this.item.flags &= ~(DJH.HZ | DJH.JZ);
                if (base.RC == AKK.AB)
                {
                    this.item.YQ();
                }
                if (this.callback != null)
                {
                    this.callback(this, new EKK(base.AsyncState, this.item, base.RC, 0, base.ErrorMessage, this.result));
                }
                base.SC(e);
            }
        }
    }
}
