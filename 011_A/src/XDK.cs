using System;
namespace A
{
    /// <summary>
    /// Device root. It owns the account, group and contact lists and the field-type table, and
    /// holds at most one session.
    /// </summary>
    class XDK : VKH, XJK, System.IDisposable, YMH, QJK
    {
        private JEK connection;
        private TDK accountList;
        private RDK groupList;
        private YDK contactList;
        private QDK fieldTypes;
        private RJK syncState;
        private int syncVersion;
        private DEK session;
        /// <summary>
        /// The group and contact lists receive this device, so they can reach its Session and
        /// Connection.
        /// </summary>
        public XDK(JEK connection)
        {
            this.connection = connection;
            this.accountList = new TDK(connection);
            this.groupList = new RDK(this);
            this.contactList = new YDK(this, connection);
            this.fieldTypes = new QDK();
        }
        /// <summary>
        /// The finalizer releases only the session, through the same path as Dispose.
        /// </summary>
        ~XDK()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The session is read once into a local, and the field is replaced before the old session
        /// is disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            DEK current = this.session;
            if (current != null)
            {
                this.session = DeviceHolder.Current;
                current.Dispose();
            }
        }
        /// <summary>
        /// The state stays Sent until OnRefreshCompleted runs. The handler is attached before FB
        /// starts the task, so the completion is not missed.
        /// </summary>
        public MMK AB(BKK callback, object state)
        {
            this.syncState = RJK.Sent;
            RLK task = this.contactList.CreateRefreshTask(callback, state);
            task.AF += new BKK(this.OnRefreshCompleted);
            task.FB();
            return task;
        }
        private void OnRefreshCompleted(object sender, CKK e)
        {
            this.OnLoadCompleted(sender, e);
        }
        /// <summary>
        /// FromLocal completes at once with success. FromRemote loads only when contacts are not
        /// already Recieved. FromGlobal always runs a full refresh. Any other value throws.
        /// </summary>
        public MMK BB(ZMH source, BKK callback, object state)
        {
            switch (source)
            {
                case ZMH.FromLocal:
                    {
                        return new GMK(true, callback, state);
                    }
                case ZMH.FromRemote:
                    {
                        if (this.SyncState == RJK.Recieved)
                        {
                            return new GMK(true, callback, state);
                        }
                        return this.KB(callback, state);
                    }
                case ZMH.FromGlobal:
                    {
                        return this.AB(callback, state);
                    }
            }
            throw new ArgumentOutOfRangeException(MGK.I(2367));
        }
        public MMK CB(ZMH source, BKK callback, object state)
        {
            return null;
        }
        public MMK KB(BKK callback, object state)
        {
            this.syncState = RJK.Sent;
            RLK task = this.contactList.CreateLoadTask(callback, state);
            task.AF += new BKK(this.OnLoadCompleted);
            task.FB();
            return task;
        }
        /// <summary>
        /// Every completion marks the device Recieved and bumps the version. e is not read.
        /// </summary>
        private void OnLoadCompleted(object sender, CKK e)
        {
            this.syncState = RJK.Recieved;
            this.syncVersion++;
        }
        /// <summary>
        /// Bumping the version lets anyone comparing SyncVersion see that cached data is stale.
        /// </summary>
        internal void ResetSyncState()
        {
            this.syncState = RJK.None;
            this.contactList.SyncState = RJK.None;
            this.syncVersion++;
        }
        public int ZM
        {
            get
            {
                return 50;
            }
        }
        /// <summary>
        /// Under the lock, the first call creates a session. Later calls first end the current one
        /// through DN, which also resets sync state, and then BB is called.
        /// </summary>
        public bool AN()
        {
            lock (this)
            {
                if (this.session == null)
                {
                    this.session = new DEK(this);
                }
                else
                {
                    this.DN(null, SyncLock.Root);
                }
                return this.session.BB();
            }
        }
        /// <summary>
        /// Does nothing when no session exists yet.
        /// </summary>
        public void BN()
        {
            lock (this)
            {
                DEK current = this.session;
                if (current != null)
                {
                    current.ni();
                }
            }
        }
        public MMK DN()
        {
            return this.DN(null, SyncLock.Root);
        }
        /// <summary>
        /// Without a session this completes with success and leaves the sync state alone. With one,
        /// the state is reset before CB ends it.
        /// </summary>
        public MMK DN(BKK callback, object state)
        {
            lock (this)
            {
                bool success = true;
                DEK current = this.session;
                if (current != null)
                {
                    this.ResetSyncState();
                    success = current.CB();
                }
                return new GMK(success, callback, state);
            }
        }
        /// <summary>
        /// Created lazily under the same lock as AN and DN, so concurrent callers share one
        /// session.
        /// </summary>
        internal DEK Session
        {
            get
            {
                lock (this)
                {
                    if (this.session == null)
                    {
                        this.session = new DEK(this);
                    }
                    return this.session;
                }
            }
        }
        public DLH WQ
        {
            get { return this.accountList; }
        }
        public YDK PO
        {
            get { return this.contactList; }
        }
        BLH VKH.PO
        {
            get { return this.contactList; }
        }
        public CLH ZF
        {
            get { return this.groupList; }
        }
        public XKH XQ
        {
            get { return this.fieldTypes; }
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
            get { return SJK.Save | SJK.Get; }
        }
        internal JEK Connection
        {
            get { return this.connection; }
        }
        public ELH SE
        {
            get { return ELH.E; }
        }
    }
}
