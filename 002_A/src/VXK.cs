namespace A
{
    using System;
    using RYK = ZALRELIN.WindowsPhone.SyncServices.ContactList;
    using SYK = ZALRELIN.WindowsPhone.SyncServices.ContactGroupList;
    using UYK = ZALRELIN.WindowsPhone.SyncServices.ContactLabelList;
    using WYK = ZALRELIN.WindowsPhone.SyncServices.AccountList;

    /// <summary>
    /// Source owning four lists. KB syncs only xqItems and poItems; AB clears all four.
    /// </summary>
    internal class VXK : VKH, QJK
    {
        private YAL device;
        private RYK poItems;
        private SYK zfItems;
        private WYK wqItems;
        private UYK xqItems;
        private RJK syncState;
        private int syncVersion;

        // Methods
        public VXK(YAL device)
        {
            this.device = device;
            this.poItems = new RYK(this);
            this.zfItems = new SYK(this);
            this.wqItems = new WYK(this);
            this.xqItems = new UYK(this);
        }

        public MMK KB(BKK callback, object state)
        {
            // VY runs when the group finishes and sets the overall state from its result. The
            // group changes no version.
            GNK group = new GNK(new BKK(VY), callback, null, state);
            // xqItems is added before poItems, so it is queued first.
            group.UF(((IXK<YKH>)this.xqItems).GZ(null, GBL.I));
            group.UF(((KXK<QYK, FLH>)this.poItems).GZ(null, GBL.I));
            // flag is never read; the outcome reaches the caller through VY and the returned
            // group.
            bool flag = ((RLK)group).FB();
            return group;
        }

        private void VY(object sender, CKK args)
        {
            if (args.IB == AKK.I)
            {
                this.syncState = RJK.B;
            }
            else
            {
                this.syncState = RJK.D;
            }
        }

        /// <summary>
        /// Local reset only: all four lists are emptied, the source is marked B and its version
        /// bumped. An already-completed GMK is returned, and nothing on the device is touched.
        /// </summary>
        public MMK AB(BKK callback, object state)
        {
            // wqItems and xqItems use Clear, while poItems and zfItems use ListClear. Their own
            // SyncState is not changed here.
            this.wqItems.Clear();
            this.poItems.ListClear();
            this.zfItems.ListClear();
            this.xqItems.Clear();
            this.syncState = RJK.B;
            this.syncVersion++;
            return new GMK(true, callback, state);
        }

        public MMK BB(ZMH operationType, BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        public YAL GZ
        {
            get
            {
                return this.device;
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
                return SJK.F;
            }
        }

        public BLH PO
        {
            get
            {
                return this.poItems;
            }
        }

        public CLH ZF
        {
            get
            {
                return this.zfItems;
            }
        }

        public DLH WQ
        {
            get
            {
                return this.wqItems;
            }
        }

        public XKH XQ
        {
            get
            {
                return this.xqItems;
            }
        }

        public ELH SE
        {
            get
            {
                return ELH.X;
            }
        }
    }
}
