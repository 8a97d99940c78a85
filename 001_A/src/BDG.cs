/*
 * Reports device storage capacity. KB queues a RefreshTask that reads one device info record and
 * turns four counters into system and media CDG objects. It then sets syncState and raises
 * syncVersion. VC and XO return those objects, which are null until a refresh has stored them.
 */
namespace A {
    using System;

    internal class BDG : EPH, QJK
    {
        private LYF connection;
        private CDG systemStorage;
        private CDG mediaStorage;
        private CDG otherStorage;
        private RJK syncState;
        private int syncVersion;
        private IDG queue;

        /// <summary>
        /// The storage of the device, refreshed on the queue given. Until a refresh has read the
        /// device, its system, media and other storage hold nothing.
        /// </summary>
        public BDG(LYF connection, IDG queue)
        {
            this.connection = connection;
            this.queue = queue;
            this.systemStorage = new CDG(0L, 0L, 0L, string.Empty, CJH.I, GPH.AB);
            this.mediaStorage = new CDG(0L, 0L, 0L, string.Empty, CJH.AB, GPH.AB);
            this.otherStorage = new CDG(0L, 0L, 0L, string.Empty, CJH.Other, GPH.AB);
        }

        /// <summary>
        /// Sets args.I to true whenever the connection's ED is anything other than ZYD.HZ; it never
        /// sets it back to false.
        /// </summary>
        private void OnDeviceCheck(object sender, GDG args)
        {
            if (((RYD) this.connection.AC).ED != ZYD.HZ)
            {
                args.I = true;
            }
        }

        public MMK KB(BKK callback, object state)
        {
            BDG.RefreshTask task = new BDG.RefreshTask(this, callback, state);
            this.queue.BB(task);
            return task;
        }

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void TY(EventArgs e)
        {
            EventHandler handler = this.ZO;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public FPH VC
        {
            get
            {
                return this.systemStorage;
            }
        }

        public FPH XO
        {
            get
            {
                return this.mediaStorage;
            }
        }

        public FPH YO
        {
            get
            {
                return this.otherStorage;
            }
        }

        public event EventHandler ZO;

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

        /// <summary>
        /// Always SJK.AB, whereas SCG copies its value from the database.
        /// </summary>
        public SJK PB
        {
            get
            {
                return SJK.AB;
            }
        }

        private class RefreshTask : TWF
        {
            private BDG owner;

            public RefreshTask(BDG owner, BKK callback, object state) : base(owner, state, callback)
            {
                if (owner == null)
                {
                    throw new ArgumentNullException(WDG.I(7250));
                }
                this.owner = owner;
            }

            protected override void YC()
            {
                this.owner.syncState = RJK.AB;
                int progress = 0;
                QYF database = this.owner.connection.PC;
                ILJ info;
                // CB and EB bracket the read, and EB runs in a finally block, so it happens even
                // when DB throws.
                try
                {
                    database.CB();
                    info = database.DB(WDG.I(11681));
                }
                finally
                {
                    database.EB();
                }
                if (info != null)
                {
                    long systemUsed = ILJ.I(info, WDG.I(11794));
                    long systemTotal = ILJ.I(info, WDG.I(11835));
                    long mediaTotal = ILJ.I(info, WDG.I(11722));
                    long mediaUsed = ILJ.I(info, WDG.I(11757));
                    // The media storage takes the name of the connection's first drive, such as
                    // "E:\", or stays empty when there is no drive.
                    string name = string.Empty;
                    System.IO.DriveInfo[] drives = this.owner.connection.NC.XU.EC;
                    if (drives.Length > 0)
                    {
                        name = drives[0].Name;
                    }
                    // Free space is total minus used: a total of 1000 with 400 used gives 600.
                    this.owner.systemStorage = new CDG(systemTotal, systemUsed, systemTotal - systemUsed, string.Empty, CJH.I, GPH.AB);
                    this.owner.mediaStorage = new CDG(mediaTotal, mediaUsed, mediaTotal - mediaUsed, name, CJH.AB, GPH.AB);
                }
                else
                {
                    base.RC = AKK.GZ;
                }
                AKK status = base.RC;
                // status is AKK.GZ when info was null. When QWF.I returns true, status is kept and
                // syncState becomes BB. Otherwise UF becomes AKK.AB, syncVersion rises, and
                // syncState is CB only if status is still AKK.AB. So a null info ends in BB with
                // the version raised.
                if (QWF.I(this, ref status, ref progress, 80))
                {
                    base.RC = status;
                    this.owner.syncState = RJK.BB;
                    base.NC();
                }
                else
                {
                    base.UF = AKK.AB;
                    this.owner.syncVersion++;
                    this.owner.syncState = (status != AKK.AB) ? RJK.BB : RJK.CB;
                    base.NC();
                }
            }
        }
    }
}
