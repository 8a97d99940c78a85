using System;
using System.Collections.Generic;
using ZALRELIN.Device;
using WUL.Localization;
namespace A
{
    /// <summary>
    /// Contact list of one device. It loads contacts from the session and saves changed contacts
    /// back as a batch.
    /// </summary>
    class YDK : DataItemList<ODK, FLH>, BLH, System.Collections.Generic.ICollection<FLH>, System.Collections.Generic.IEnumerable<FLH>, System.Collections.IEnumerable, WJK, UJK, QJK, TJK
    {
        private XDK device;
        private JEK connection;
        private RJK syncState;
        private int loadCount;
        private static int lastId;
        internal YDK(XDK device, JEK connection)
        {
            this.device = device;
            this.connection = connection;
        }
        /// <summary>
        /// lastId is static, so it is shared by every list. The id is random and seeded from a
        /// Guid, and it is not checked against existing contacts.
        /// </summary>
        public FLH JB()
        {
            ODK contact = new ODK(this.device);
            Random random = new Random(Guid.NewGuid().GetHashCode());
            YDK.lastId = random.Next();
            contact.WC = YDK.lastId;
            this.Add(contact);
            return contact;
        }
        public FLH JB(string first, string second, string third)
        {
            FLH contact = this.JB();
            contact.KF = first;
            contact.LF = second;
            contact.MF = third;
            return contact;
        }
        /// <summary>
        /// Returns the first contact that has any field whose SG equals the value, ignoring case.
        /// Returns null when none matches.
        /// </summary>
        public FLH XE(string value)
        {
            foreach (FLH item in this)
            {
                ODK contact = ODKCast.From(item);
                foreach (XLH field in contact.BG)
                {
                    if (string.Compare(field.SG, value, true) == 0)
                    {
                        return contact;
                    }
                }
            }
            return null;
        }
        FLH BLH.UD(int id)
        {
            return this.UD(id);
        }
        /// <summary>
        /// Returns the first contact with this id, or null.
        /// </summary>
        public ODK UD(int id)
        {
            foreach (FLH item in this)
            {
                ODK contact = ODKCast.From(item);
                if (contact.WC == id)
                {
                    return contact;
                }
            }
            return null;
        }
        /// <summary>
        /// No completion handler is needed, because LoadRecords sets the final state itself.
        /// </summary>
        public MMK KB(BKK callback, object state)
        {
            this.syncState = RJK.Sent;
            RLK task = this.CreateLoadTask(callback, state);
            task.FB();
            return task;
        }
        internal RLK CreateLoadTask(BKK callback, object state)
        {
            RLK task = new RLK(new DLK(this.LoadRecords), null, callback, state);
            return task;
        }
        internal RLK CreateRefreshTask(BKK callback, object state)
        {
            RLK task = new RLK(new DLK(this.RefreshRecords), null, callback, state);
            return task;
        }
        /// <summary>
        /// Refresh runs these steps in order: clear, reopen the session, load, save every change,
        /// clear again, end the session. So the list is empty afterwards.
        /// </summary>
        private bool RefreshRecords(RLK task, object state)
        {
            bool refreshed;
            base.ListClear();
            try
            {
                this.device.AN();
                DEK session = this.device.Session;
                ((CEK)session).AB = new ZDK(task.LC);
                // Progress is set to 50 once the fetch returns. Each added contact then moves it
                // toward 100.
                List<ODK> records = session.AB(0, 50);
                task.LC(50);
                int index = 0;
                int lastPercent = 50;
                foreach (ODK contact in records)
                {
                    index++;
                    base.ListAdd(contact);
                    contact.YQ();
                    // Integer math, e.g. 200 contacts: index 1 gives 50 (not reported), index 4
                    // gives 51. The division runs only inside the loop, so an empty result never
                    // divides by zero and stays at 50.
                    int percent = 50 + index * 50 / records.Count;
                    if (percent != lastPercent)
                    {
                        task.LC(percent);
                        lastPercent = percent;
                    }
                }
                this.loadCount++;
                this.syncState = RJK.Recieved;
                // WT is called on every contact before the save batch collects the changes.
                foreach (FLH item in this)
                {
                    ODKCast.From(item).WT();
                }
                MMK saveTask = this.LB(null, SyncLock.Root);
                saveTask.FE();
                // The save's outcome, read before DN resets the state of the list.
                refreshed = this.syncState == RJK.Recieved;
                // The list is cleared only after FE has been called on the save task.
                base.ListClear();
                this.device.DN(null, SyncLock.Root);
            }
            catch (Exception ex)
            {
                this.syncState = RJK.None;
                // Only the message is kept. The original exception type and stack are not passed
                // on.
                throw new ArgumentException(ex.Message);
            }
            return refreshed;
        }
        /// <summary>
        /// Same load as refresh, but errors are traced, not thrown. It returns false, and the list
        /// keeps whatever was added before the failure.
        /// </summary>
        internal bool LoadRecords(RLK task, object state)
        {
            base.ListClear();
            try
            {
                DEK session = this.device.Session;
                ((CEK)session).AB = new ZDK(task.LC);
                List<ODK> records = session.AB(0, 50);
                task.LC(50);
                int index = 0;
                int lastPercent = 50;
                foreach (ODK contact in records)
                {
                    index++;
                    base.ListAdd(contact);
                    contact.YQ();
                    int percent = 50 + index * 50 / records.Count;
                    if (percent != lastPercent)
                    {
                        task.LC(percent);
                        lastPercent = percent;
                    }
                }
                this.loadCount++;
                this.syncState = RJK.Recieved;
            }
            catch (Exception ex)
            {
                this.syncState = RJK.None;
                System.Diagnostics.Trace.WriteLine(TwoStringConcat.Join(MGK.I(2382), ex.Message));
            }
            return this.syncState == RJK.Recieved;
        }
        public MMK LB(BKK callback, object state)
        {
            return this.LB(callback, null, state);
        }
        /// <summary>
        /// The state stays WaitingFromServer until OnSaveCompleted runs. Each changed contact adds
        /// one task to the batch before FB starts it. With no changes the batch is still started.
        /// </summary>
        public MMK LB(BKK callback, DKK options, object state)
        {
            this.syncState = RJK.WaitingFromServer;
            GNK batch = new GNK(new BKK(this.OnSaveCompleted), callback, options, state);
            ODK[] changes = this.GetChanges();
            for (int i = 0; i < (int)ODKArrayLength.Of(changes); i++)
            {
                ODK contact = changes[i];
                RLK saveTask = contact.GZ(options, SyncLock.Root);
                batch.UF(saveTask);
            }
            batch.FB();
            return batch;
        }
        /// <summary>
        /// Only AKK.Done counts as saved. Any other outcome resets the state to None. loadCount is
        /// bumped in both cases.
        /// </summary>
        private void OnSaveCompleted(object sender, CKK e)
        {
            switch (e.IB)
            {
                case AKK.Done:
                    {
                        this.syncState = RJK.Recieved;
                        break;
                    }
                default:
                    {
                        this.syncState = RJK.None;
                        break;
                    }
            }
            this.loadCount++;
        }
        public VJK OB
        {
            get { return VJK.Get | VJK.View; }
        }
        public RJK SyncState
        {
            get { return this.syncState; }
            internal set { this.syncState = value; }
        }
        public SJK PB
        {
            get { return SJK.Save | SJK.Get; }
        }
        void BLH.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }
        FLH BLH.this[int index]
        {
            get { return this[index]; }
        }
        /// <summary>
        /// The version comes from the base list's HZ counter. loadCount is not exposed.
        /// </summary>
        int QJK.SyncVersion
        {
            get { return base.HZ; }
        }
    }
}
