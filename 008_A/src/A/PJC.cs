namespace A
{
    using ZALRELIN.Device.BlackBerry.Serialization;
    using ZALRELIN.WindowsPhone.SyncServices;

    /// <summary>
    /// The accounts of a contact manager (NIC.WQ): loaded from its device's account records, each
    /// found by its type, which contacts name as theirs.
    /// </summary>
    internal class PJC : IXK<RLH>, DLH
    {
        private NIC owner;

        internal PJC(NIC owner)
        {
            this.owner = owner;
        }

        protected override bool CP(RLK task, object state)
        {
            this.Clear();
            foreach (ContactAccountRecord record in this.owner.GZ.MC.XB<ContactAccountRecord>() ?? new ContactAccountRecord[0])
            {
                this.Add(new Account(record.Type, record.Name, record.Kind, record.CanAdd));
            }
            return true;
        }

        public RLH JB()
        {
            Account account = new Account();
            this.Add(account);
            return account;
        }

        RLH DLH.this[int index]
        {
            get { return this[index]; }
        }
    }
}
