/*
 * Represents one collection of backed-up app files, identified by its path. It owns a VAL list of
 * XAL items and links back to the RAL provider. Its TAL record holds only an id. Committing
 * through YQ also accepts pending changes in the file list. LB wraps MR in an HWD response and
 * calls FB on it: MR commits only when the record is Modified, and the observer callback commits
 * on Update notifications.
 */
using System.IO;

namespace A
{
    internal class UAL : VVD<UAL.TAL>, SNH, OJH, NJH, DNH, XVD, YJK
    {
        internal class TAL : WVD
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private long _id;

            public TAL()
            {
            }

            /// <summary>
            /// Gets object id.
            /// </summary>
            /// <value></value>
            public long Id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }
        }

        private RAL _appDataProvider;
        private VAL _mediaFileList;
        private string _path;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private QJH _category;
        /// <summary>
        /// Initializes a new instance of the <see cref="UAL"/> class.
        /// </summary>
        /// <param name="filesystemDataProvider">The FilesystemDataProvider.</param>
        /// <param name="path">The path.</param>
        public UAL(RAL filesystemDataProvider, string path, QJH category)
        {
            this._appDataProvider = filesystemDataProvider;
            this._mediaFileList = new VAL(this);
            // Every collection built from a path gets id 0, so WC cannot tell such collections
            // apart; SAL looks them up by path instead.
            this.AQ.Id = 0;
            this.Category = category;
            this._path = path;
        }

        public UAL(RAL filesystemDataProvider, TAL r)
        {
            this._appDataProvider = filesystemDataProvider;
            this._mediaFileList = new VAL(this);
            // Category and path are left at their defaults, so NC and Title return null for
            // collections built this way.
            base.AQ = r;
        }

        /// <summary>
        /// Pulses this instance to commit .
        /// </summary>
        public override void YQ()
        {
            base.YQ();
            this._mediaFileList.AcceptChanges();
        }

        public RAL GZ
        {
            get
            {
                return this._appDataProvider;
            }
        }

        #region ITable Members

        TNH SNH.IT
        {
            get
            {
                // Both views of the list return the same VAL instance, so changes made through
                // either are shared.
                return this._mediaFileList;
            }
        }
        #endregion

        public VAL IT
        {
            get
            {
                return this._mediaFileList;
            }
        }

        #region IRecord Members

        /// <summary>
        /// Gets a value.
        /// </summary>
        /// <value></value>
        /// <returns>appropriate object</returns>               
        public object WC
        {
            get { return this.AQ.Id; }
        }

        public MMK YB(VYJ pathname, System.Drawing.Size sz, BKK state, object whatever)
        {
            // Always null; collections provide no thumbnail.
            return null;
        }

        public QJH Category
        {
            get { return this._category; }
            set { this._category = value; }
        }

        #endregion

        #region IRow Members
        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The name of the display.</value>
        public string NC
        {
            // Returns the full path, which SAL matches on, not a shortened display name.
            get { return this._path; }
        }

        public DJH XC
        {
            get { return DJH.None; }
        }
        #endregion

        protected virtual bool MR(RLK data, object state)
        {
            // Commits only when there are pending modifications, and reports success either way.
            if (base.BU == YVD.Modified)
            {
                this.YQ();
            }
            return true;
        }
        private void OpnMULObserverDeal(object sender, CKK ae)
        {
            if (ae.IB == AKK.Update)
            {
                this.YQ();
            }
        }
        public MMK LB(DKK dir, object state)
        {
            HWD resp = new HWD(new DLK(this.MR), null, new BKK(this.OpnMULObserverDeal), state, dir, (XVD)this);
            bool ret = ((RLK)resp).FB();
            return resp;
        }

        public string Title
        {
            // Last segment of the path; the setter discards whatever is assigned.
            get { return Path.GetFileName(this._path); }
            set { }
        }
    }
}
