namespace A
{
    using ZALRELIN.Device.BlackBerry.Serialization;

    /// <summary>
    /// Contact manager of one device, holding contacts, groups, accounts and labels.
    /// </summary>
    internal class NIC : VKH, QJK
    {
        private KHC device;
        private KJC contacts;
        private LJC groups;
        private PJC accounts;
        private NJC labels;
        private RJK syncState;
        private int syncVersion;

        /// <summary>
        /// 实例化一个管理类
        /// </summary>
        public NIC(KHC device)
        {
            this.device = device;

            contacts = new KJC(this);
            groups = new LJC(this);
            accounts = new PJC(this);
            labels = new NJC(this);
        }

        public BLH PO
        {
            get { return contacts; }
        }

        public CLH ZF
        {
            get { return groups; }
        }

        public DLH WQ
        {
            get { return accounts; }
        }
        public XKH XQ
        {
            get { return labels; }
        }
        public ELH SE
        {
            get { return ELH.Default; }
        }

        /// <summary>
        /// 加载联系人缓存
        /// </summary>
        public MMK KB(BKK callback, object state)
        {
            // 建立异步加载项
            GNK loader = new GNK(
                //联系人加载
                new BKK(this.VY)
                , callback//主线程
                , (DKK)null
                , state);

            // Sub-loads are queued as accounts, labels, then contacts, each with no own callback
            // and GBL.I.
            loader.UF(((IXK<RLH>)accounts).GZ((BKK)null, GBL.I));
            loader.UF(((IXK<YKH>)labels).GZ((BKK)null, GBL.I));
            loader.UF(((KXK<XYB, FLH>)contacts).GZ((BKK)null, GBL.I));

            // FB is called only after all three sub-loads are queued.
            loader.FB();
            return loader;
        }

        private void VY(object sender, CKK e)
        {
            // Only a Complete result sets Loading. Every other outcome sets Fail.
            if (e.IB == AKK.Complete)
            {
                this.syncState = RJK.Loading;
            }
            else
            {
                this.syncState = RJK.Fail;
            }
        }

        public MMK AB(BKK callback, object state)
        {

            // Accounts and labels use Clear, while contacts and groups use ListClear.
            accounts.Clear();
            contacts.ListClear();
            groups.ListClear();
            labels.Clear();
            syncState = RJK.Loading;
            // Goes up on every reset, so two resets take it from 0 to 2. Callers can compare
            // versions to notice a reset.
            syncVersion++;

            return new GMK(true, callback, state);
        }

        public KHC GZ
        {
            get { return device; }
        }

        public RJK SyncState
        {
            get { return syncState; }
        }

        public int SyncVersion
        {
            get { return syncVersion; }
        }

        public SJK PB
        {
            get { return SJK.None; }
        }
    }
}
