using System;
using System.Collections;
using System.Collections.Generic;
using ZALRELIN.Utility;
using WUL.Localization;
using ZALRELIN.Device;
using A;


namespace A
{
    class AYB : VKH, VMH, QJK
    {
        private AXB device;
        private BYB contacts;
        private CYB groups;
        private DYB accounts;
        private EYB labels;
        private RJK syncState;
        private MMK syncTask;
        private string name;

        public AYB(AXB device, string name)
        {
            this.device = device;
            this.name = name;
            accounts = new DYB(device);
            groups = new CYB(this);
            contacts = new BYB(this, device);
            labels = new EYB();
        }

        public MMK KB(BKK callback, object state)
        {
            return KB(100, null, callback, state);
        }

        public MMK KB(int priority, WMH handler, BKK callback, object state)
        {
            // A QZB task is started only when device.PC is set. Otherwise a new RLK is returned
            // and nothing is started.
            if (this.device.PC)
            {
                QZB task = new QZB(this, this.device.QC, this.device.PC, callback, state);
                bool started = task.FB();
                return task;
            }
            return new RLK();
        }

        /// <summary>
        /// An existing syncTask is only reused while syncState is RJK.I. If FE on that task returns
        /// false, or no task is held, a new one is started unless syncState is RJK.JB. In that case
        /// true is returned without waiting.
        /// </summary>
        public bool GZ()
        {
            bool result = false;
            MMK task = syncTask;
            if (syncState == RJK.I && task != null)
            {
                result = task.FE();
                if (result)
                    return result;
            }
            if (syncState != RJK.JB)
            {
                MMK newTask = this.KB(null, SCC.I);
                return newTask.FE();
            }
            return true;
        }

        /// <summary>
        /// The sync states are reset before the lists are cleared. labels is left alone because its
        /// catalogue is only filled in the constructor.
        /// </summary>
        internal void pl()
        {
            syncState = RJK.None;
            contacts.SyncState = RJK.None;
            accounts.SyncState = RJK.None;
            groups.SyncState = RJK.None;
            accounts.Clear();
            groups.ListClear();
            contacts.ListClear();
        }

        /// <summary>
        /// Any result other than AKK.I leaves syncState at RJK.zC. The held task is replaced with
        /// QEC.I in both cases.
        /// </summary>
        private void OnSyncCompleted(object sender, CKK e)
        {
            syncTask = QEC.I;
            if (e.IB == AKK.I)
                syncState = RJK.JB;
            else
                syncState = RJK.zC;
        }

        public AXB Device
        {
            get { return this.device; }
        }

        public RJK SyncState
        {
            get { return this.syncState; }
            set { this.syncState = value; }
        }

        public int SyncVersion
        {
            // This is the sum of three counters, for example accounts 2, groups 5 and contacts 3
            // give 10. It rises when any one part rises.
            get { return accounts.SyncVersion + groups.HZ + contacts.HZ; }
        }

        public SJK PB
        {
            get { return SJK.zC; }
        }

        public ELH SE
        {
            get { return ELH.uC; }
        }

        DLH VKH.WQ
        {
            get { return accounts; }
        }

        public DYB WQ
        {
            get { return accounts; }
        }

        public CYB ZF
        {
            get { return groups; }
        }

        CLH VKH.ZF
        {
            get { return groups; }
        }

        public BYB PO
        {
            get { return contacts; }
        }

        BLH VKH.PO
        {
            get { return contacts; }
        }

        public EYB XQ
        {
            get { return labels; }
        }

        XKH VKH.XQ
        {
            get { return labels; }
        }
    }

    class BYB : DataItemList<XYB, FLH>, BLH, ICollection<FLH>, IEnumerable<FLH>, IEnumerable, WJK, UJK, QJK, TJK
    {
        private AYB owner;
        private AXB device;
        private RJK syncState;
        private static int lastId;

        internal BYB(AYB owner, AXB device)
        {
            this.owner = owner;
            this.device = device;
        }

        /// <summary>
        /// When syncState is already RJK.JB, true is returned without starting a task. Otherwise
        /// the new task is waited on with FE(-1).
        /// </summary>
        public bool GZ()
        {
            if (syncState != RJK.JB)
            {
                MMK task = this.KB(null, SCC.I);
                return task.FE(-1);
            }
            return true;
        }

        public MMK KB(BKK callback, object state)
        {
            return KB(100, null, callback, state);
        }

        public MMK KB(int priority, WMH handler, BKK callback, object state)
        {
            return null;
        }

        private void OnSyncCompleted(object sender, CKK e)
        {
            if (e.IB == AKK.I)
                syncState = RJK.JB;
        }

        /// <summary>
        /// Returns the first contact with any number that AUK.CB matches. Every number of every
        /// contact is scanned, and null is returned if none match.
        /// </summary>
        public FLH XE(string number)
        {
            foreach (FLH item in (IEnumerable<FLH>)this)
            {
                XYB contact = REC.I(item);
                foreach (XLH entry in (IEnumerable<XLH>)contact.BG)
                {
                    if (AUK.CB(entry.SG, number, false))
                        return contact;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same matching as XE but returns the contact's NF, or null when no number
        /// matches.
        /// </summary>
        public string GZ(string number)
        {
            foreach (FLH item in (IEnumerable<FLH>)this)
            {
                XYB contact = REC.I(item);
                foreach (XLH entry in (IEnumerable<XLH>)contact.BG)
                {
                    if (AUK.CB(entry.SG, number, false))
                        return contact.NF;
                }
            }
            return null;
        }

        FLH BLH.UD(int id)
        {
            return this.UD(id);
        }

        public XYB UD(int id)
        {
            foreach (FLH item in (IEnumerable<FLH>)this)
            {
                XYB contact = REC.I(item);
                if (contact.WC == id)
                    return contact;
            }
            return null;
        }

        /// <summary>
        /// Each new ID is the first value of a Random seeded with the previous ID, so the same ID
        /// sequence comes out on every run, starting from seed 0. lastId is static, so every
        /// contact list in the process shares one chain.
        /// </summary>
        public FLH JB()
        {
            XYB contact = new XYB(this.owner);
            Random random = new Random(lastId);
            lastId = random.Next();
            contact.WC = lastId;
            Add(contact);
            return contact;
        }

        public FLH JB(string first, string second, string third)
        {
            // The contact is already in the list before KF, LF and MF are set.
            FLH contact = JB();
            contact.KF = first;
            contact.LF = second;
            contact.MF = third;
            return contact;
        }

        /// <summary>
        /// A backup is not written to, so the list saves nothing, as the message lists do.
        /// </summary>
        public MMK LB(BKK callback, DKK operation, object state)
        {
            return null;
        }

        public MMK LB(BKK callback, object state)
        {
            return null;
        }

        public VJK OB
        {
            get { return VJK.zC; }
        }

        public RJK SyncState
        {
            get { return this.syncState; }
            internal set { this.syncState = value; }
        }

        public SJK PB
        {
            get { return SJK.zC; }
        }

        void BLH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        FLH BLH.this[int index]
        {
            get { return base[index]; }
        }

        int QJK.SyncVersion
        {
            get { return base.HZ; }
        }
    }

    class CYB : DataItemList<YYB, QLH>, CLH, ICollection<QLH>, IEnumerable<QLH>, IEnumerable, WJK, UJK, QJK, TJK
    {
        private AYB owner;
        private AXB device;
        private RJK syncState;
        private Dictionary<int, YYB> groupsById;

        internal CYB(AYB owner)
        {
            this.owner = owner;
            device = owner.Device;
        }

        public MMK KB(BKK callback, object state)
        {
            return null;
        }

        /// <summary>
        /// TryGetValue overwrites group with default on a miss, so an unknown id returns null
        /// rather than TEC.I.
        /// </summary>
        public YYB GZ(int id)
        {
            YYB group = TEC.I;
            bool found = groupsById.TryGetValue(id, out group);
            return group;
        }

        public QLH JB()
        {
            YYB group = new YYB(this.owner);
            Add(group);
            return group;
        }

        public QLH JB(string name)
        {
            YYB group = new YYB(this.owner, name);
            Add(group);
            return group;
        }

        QLH CLH.UD(string name)
        {
            return this.UD(name);
        }

        /// <summary>
        /// Names are compared ignoring case. The first match wins and null is returned when none
        /// match.
        /// </summary>
        public YYB UD(string name)
        {
            foreach (QLH item in (IEnumerable<QLH>)this)
            {
                YYB group = SEC.I(item);
                if (string.Compare(group.GE, name, true) == 0)
                    return group;
            }
            return null;
        }

        QLH CLH.UD(int id)
        {
            return this.UD(id);
        }

        public YYB UD(int id)
        {
            foreach (QLH item in (IEnumerable<QLH>)this)
            {
                YYB group = SEC.I(item);
                if (group.WC == id)
                    return group;
            }
            return null;
        }

        /// <summary>
        /// A backup is not written to, so the list saves nothing, as the message lists do.
        /// </summary>
        public MMK LB(BKK callback, DKK operation, object state)
        {
            return null;
        }

        public MMK LB(BKK callback, object state)
        {
            return null;
        }

        public VJK OB
        {
            get { return VJK.zC; }
        }

        public RJK SyncState
        {
            get { return this.syncState; }
            internal set { this.syncState = value; }
        }

        public SJK PB
        {
            get { return SJK.zC; }
        }

        void CLH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        QLH CLH.this[int index]
        {
            get { return base[index]; }
        }

        int QJK.SyncVersion
        {
            get { return base.HZ; }
        }
    }

    class DYB : List<RLH>, DLH, ICollection<RLH>, IEnumerable<RLH>, IEnumerable, QJK
    {
        private AXB device;
        private RJK syncState;
        private int syncVersion;

        internal DYB(AXB device)
        {
            this.device = device;
        }

        public MMK KB(BKK callback, object state)
        {
            return null;
        }

        /// <summary>
        /// Accounts cannot be created through this list. Both JB overloads throw
        /// NotSupportedException.
        /// </summary>
        public RLH JB()
        {
            throw new NotSupportedException();
        }

        public RLH JB(string name)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Names are compared ignoring case, and the first account wins.
        /// </summary>
        public RLH UD(string name)
        {
            foreach (RLH account in (List<RLH>)this)
            {
                if (string.Compare(account.GE, name, true) == 0)
                    return account;
            }
            return null;
        }

        public VJK OB
        {
            get { return VJK.zC; }
        }

        public RJK SyncState
        {
            get { return this.syncState; }
            internal set { this.syncState = value; }
        }

        public int SyncVersion
        {
            get { return syncVersion; }
        }

        public SJK PB
        {
            get { return SJK.I; }
        }

        void DLH.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        RLH DLH.this[int index]
        {
            get { return base[index]; }
        }
    }

    public class EYB : List<YKH>, XKH, ICollection, IEnumerable
    {
        public EYB()
        {
            this.JB(1, QCC.I(6047), AWM.I(QCC.I(6056), QCC.I(6047)), ALH.zC);
            this.JB(2, QCC.I(6073), AWM.I(QCC.I(6086), QCC.I(6073)), ALH.zC);
            this.JB(2, QCC.I(6107), AWM.I(QCC.I(6086), QCC.I(6107)), ALH.zC);
            this.JB(3, QCC.I(6116), AWM.I(QCC.I(6125), QCC.I(6116)), ALH.zC);
            this.JB(4, QCC.I(6142), AWM.I(QCC.I(6159), QCC.I(6142)), ALH.zC);
            this.JB(5, QCC.I(6182), AWM.I(QCC.I(6199), QCC.I(6182)), ALH.zC);
            this.JB(6, QCC.I(6222), AWM.I(QCC.I(6233), QCC.I(6222)), ALH.zC);
            this.JB(7, QCC.I(6252), AWM.I(QCC.I(6263), QCC.I(6252)), ALH.zC);
            this.JB(8, QCC.I(6282), AWM.I(QCC.I(6299), QCC.I(6282)), ALH.zC);
            this.JB(9, QCC.I(6324), AWM.I(QCC.I(6331), QCC.I(6324)), ALH.zC);
            this.JB(10, QCC.I(6346), AWM.I(QCC.I(6371), QCC.I(6346)), ALH.zC);
            this.JB(11, QCC.I(6402), AWM.I(QCC.I(6411), QCC.I(6402)), ALH.zC);
            this.JB(12, QCC.I(6428), AWM.I(QCC.I(6437), QCC.I(6428)), ALH.zC);
            this.JB(13, QCC.I(6454), AWM.I(QCC.I(6473), QCC.I(6454)), ALH.zC);
            this.JB(14, QCC.I(6498), AWM.I(QCC.I(6509), QCC.I(6498)), ALH.zC);
            this.JB(15, QCC.I(6528), AWM.I(QCC.I(6539), QCC.I(6528)), ALH.zC);
            this.JB(16, QCC.I(6558), AWM.I(QCC.I(6573), QCC.I(6558)), ALH.zC);
            this.JB(17, QCC.I(6594), AWM.I(QCC.I(6617), QCC.I(6594)), ALH.zC);
            this.JB(18, QCC.I(6646), AWM.I(QCC.I(6667), QCC.I(6646)), ALH.zC);
            this.JB(19, QCC.I(6694), AWM.I(QCC.I(6713), QCC.I(6694)), ALH.zC);
            this.JB(20, QCC.I(6740), AWM.I(QCC.I(6747), QCC.I(6740)), ALH.zC);
            this.JB(1, QCC.I(6047), AWM.I(QCC.I(6056), QCC.I(6047)), ALH.vC);
            this.JB(2, QCC.I(6116), AWM.I(QCC.I(6125), QCC.I(6116)), ALH.vC);
            this.JB(3, QCC.I(6252), AWM.I(QCC.I(6263), QCC.I(6252)), ALH.vC);
            this.JB(4, QCC.I(6073), AWM.I(QCC.I(6086), QCC.I(6073)), ALH.vC);
            this.JB(0, QCC.I(6762), AWM.I(QCC.I(6769), QCC.I(6762)), ALH.EC);
            this.JB(1, QCC.I(6784), AWM.I(QCC.I(6791), QCC.I(6784)), ALH.EC);
            this.JB(2, QCC.I(6806), AWM.I(QCC.I(6817), QCC.I(6806)), ALH.EC);
            this.JB(3, QCC.I(6836), AWM.I(QCC.I(6847), QCC.I(6836)), ALH.EC);
            this.JB(4, QCC.I(6866), AWM.I(QCC.I(6871), QCC.I(6866)), ALH.EC);
            this.JB(5, QCC.I(6884), AWM.I(QCC.I(6907), QCC.I(6884)), ALH.EC);
            this.JB(6, QCC.I(6936), AWM.I(QCC.I(6943), QCC.I(6936)), ALH.EC);
            this.JB(7, QCC.I(6958), AWM.I(QCC.I(6971), QCC.I(6958)), ALH.EC);
            this.JB(8, QCC.I(6992), AWM.I(QCC.I(7013), QCC.I(6992)), ALH.EC);
            this.JB(1, QCC.I(7042), AWM.I(QCC.I(7065), QCC.I(7042)), ALH.wC);
            this.JB(3, QCC.I(7096), AWM.I(QCC.I(7113), QCC.I(7096)), ALH.wC);
            this.JB(2, QCC.I(6252), AWM.I(QCC.I(6263), QCC.I(6252)), ALH.wC);
            this.JB(1, QCC.I(6047), AWM.I(QCC.I(6056), QCC.I(6047)), ALH.sC);
            this.JB(2, QCC.I(6116), AWM.I(QCC.I(6125), QCC.I(6116)), ALH.sC);
            this.JB(3, QCC.I(6252), AWM.I(QCC.I(6263), QCC.I(6252)), ALH.sC);
            this.JB(1, QCC.I(6116), AWM.I(QCC.I(6125), QCC.I(6116)), ALH.xC);
            this.JB(2, QCC.I(6252), AWM.I(QCC.I(6263), QCC.I(6252)), ALH.xC);
            this.JB(1, QCC.I(6047), AWM.I(QCC.I(6056), QCC.I(6047)), ALH.yC);
            this.JB(2, QCC.I(6116), AWM.I(QCC.I(6125), QCC.I(6116)), ALH.yC);
            this.JB(3, QCC.I(6252), AWM.I(QCC.I(6263), QCC.I(6252)), ALH.yC);
        }

        internal ZYB JB(int id, string key, string displayName, ALH category, ZKH kind)
        {
            ZYB label = new ZYB(id, key, displayName, category, kind);
            base.Add(label);
            return label;
        }

        YKH XKH.JB(int id, string key, string displayName, ALH category, ZKH kind)
        {
            return this.JB(id, key, displayName, category, kind);
        }

        /// <summary>
        /// Labels added through this overload get kind ZKH.I.
        /// </summary>
        internal ZYB JB(int id, string key, string displayName, ALH category)
        {
            return this.JB(id, key, displayName, category, ZKH.I);
        }

        public YKH UD(int id, ALH category)
        {
            foreach (YKH label in (List<YKH>)this)
            {
                if (label.WC == id)
                {
                    if (label.TH == category)
                        return label;
                }
            }
            return null;
        }

        /// <summary>
        /// A key that parses as an int is looked up by id with an exact category. Any other key is
        /// matched against SH, ignoring case, with kind ZKH.WC.
        /// </summary>
        public YKH UD(string key, ALH category)
        {
            int id;
            if (int.TryParse(key, out id))
            {
                return this.UD(id, category);
            }
            return this.UD(key, category, ZKH.WC);
        }

        public YKH UD(string key, ALH category, ZKH kind)
        {
            foreach (YKH label in (List<YKH>)this)
            {
                // This is a flag test, so a label matches when it shares any bit with category. By
                // contrast, UD(int, ALH) and GZ(int, ALH) require the category to be equal.
                if ((label.TH & category) != ALH.None)
                {
                    if ((label.NH & kind) != 0 && string.Compare(key, label.SH, true) == 0)
                        return label;
                }
            }
            return null;
        }

        /// <summary>
        /// Empty, null or numeric keys return null. A non-numeric key is searched with every bit of
        /// (ALH)65535 set and kind ZKH.SH. If no label matches, one is added with id 0 and the key
        /// as its display name, so later calls find that same label.
        /// </summary>
        public YKH GZ(string key, ALH category)
        {
            int id = 0;
            if (!string.IsNullOrEmpty(key))
            {
                if (!int.TryParse(key, out id))
                {
                    YKH label = this.UD(key, (ALH)65535UL, ZKH.SH);
                    if (label == null)
                    {
                        label = this.JB(id, key, key, (ALH)65535UL, ZKH.SH);
                    }
                    return label;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns string.Empty, not null, when no label has this id in exactly this category.
        /// </summary>
        public string GZ(int id, ALH category)
        {
            foreach (YKH label in (List<YKH>)this)
            {
                if (label.WC == id)
                {
                    if (label.TH == category)
                        return label.GE;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A key that does not parse as an int returns string.Empty without scanning.
        /// </summary>
        public string pm(string key, ALH category)
        {
            int id;
            if (int.TryParse(key, out id))
            {
                foreach (YKH label in (List<YKH>)this)
                {
                    if (label.WC == id)
                    {
                        if (label.TH == category)
                        {
                            return label.GE;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A label is kept when its TH holds every bit of category and ADC.I accepts its display
        /// name against the last name kept. The result therefore depends on list order.
        /// </summary>
        public YKH[] QH(ALH category)
        {
            List<YKH> result = new List<YKH>();
            string lastName = string.Empty;
            foreach (YKH label in (List<YKH>)this)
            {
                if ((label.TH & category) == category && ADC.I(label.GE, lastName))
                {
                    lastName = label.GE;
                    result.Add(label);
                }
            }
            return result.ToArray();
        }


        YKH XKH.this[int index]
        {
            get { return base[index]; }
        }
    }
}
