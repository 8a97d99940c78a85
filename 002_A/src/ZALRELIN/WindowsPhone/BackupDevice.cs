#define TRACE

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using A;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace ZALRELIN.WindowsPhone
{
	namespace SyncServices
	{
        internal class ContactList : LXK<QYK, FLH>, BLH, ICollection<FLH>, IEnumerable<FLH>, System.Collections.IEnumerable, WJK, UJK, QJK, TJK
        {
            private const string ListFileName = "Contacts.list";
            private VXK device;
            private int lastId;

            public ContactList(VXK device)
            {
                this.device = device;
            }

            /// <summary>
            /// The list is cleared first, so a reload replaces its contents instead of appending.
            /// Records are read only when device.GZ.OC is non-empty, and a null result leaves the
            /// list empty. Any exception is written to the console, and contacts added before it
            /// stay in the list. The list is still marked Loaded and true is returned.
            /// </summary>
            protected override bool CP(RLK context, object state)
            {
                base.ListClear();
                try
                {
                    if (!string.IsNullOrEmpty(device.GZ.OC))
                    {
                        ContactRecord[] records = device.GZ.PC.I<ContactRecord>();
                        if (records != null)
                        {
                            foreach (ContactRecord record in records)
                            {
                                QYK contact = new QYK(device, record);
                                base.ListAdd(contact);
                                contact.YQ();
                                lastId = Math.Max(lastId, contact.WC);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(EBL.I(411) + ex);
                }
                syncState = RJK.Loaded;
                return true;
            }

            protected override bool BP(RLK context, object state)
            {
                return true;
            }

            /// <summary>
            /// Ids count up, one per call, from the highest id loaded into this list instance.
            /// </summary>
            public QYK JB()
            {
                QYK contact = new QYK(device);
                contact.WC = ++lastId;
                base.Add(contact);
                return contact;
            }

            FLH BLH.JB()
            {
                return JB();
            }

            public FLH JB(string firstName, string middleName, string lastName)
            {
                QYK contact = JB();
                // The names are set after the contact is already in the list.
                contact.KF = firstName;
                contact.LF = middleName;
                contact.MF = lastName;
                return contact;
            }

            public FLH UD(int id)
            {
                foreach (FLH contact in (IEnumerable<FLH>)this)
                {
                    if (((ANH)contact).WC == id)
                    {
                        return contact;
                    }
                }
                return null;
            }

            /// <summary>
            /// Returns the first contact, in list order, that has a phone for which AUK.CB reports
            /// a match; null when there is none.
            /// </summary>
            public FLH XE(string number)
            {
                foreach (FLH item in (IEnumerable<FLH>)this)
                {
                    QYK contact = (QYK)item;
                    foreach (XLH phone in (IEnumerable<XLH>)contact.BG)
                    {
                        if (AUK.CB(phone.SG, number, false))
                        {
                            return contact;
                        }
                    }
                }
                return null;
            }

            public override SJK PB
            {
                get
                {
                    // Clears the Writable flag whatever the base reports, so this list never
                    // reports itself writable.
                    return base.PB & ~SJK.Writable;
                }
            }

            void BLH.RemoveAt(int index)
            {
                base.RemoveAt(index);
            }

            FLH BLH.this[int index]
            {
                get
                {
                    return base[index];
                }
            }
        }

        internal class ContactGroupList : LXK<ContactGroup, QLH>, CLH, ICollection<QLH>, IEnumerable<QLH>, System.Collections.IEnumerable, WJK, UJK, QJK, TJK
        {
            private VXK device;
            private int lastId;

            public ContactGroupList(VXK device)
            {
                this.device = device;
            }

            /// <summary>
            /// A null record array adds nothing. Exceptions from loading are not caught here.
            /// </summary>
            protected override bool CP(RLK context, object state)
            {
                ContactGroupRecord[] records = DCL.I;
                if (records != null)
                {
                    foreach (ContactGroupRecord record in records)
                    {
                        ContactGroup group = new ContactGroup(device, record);
                        base.ListAdd(group);
                        group.YQ();
                        lastId = Math.Max(lastId, group.WC);
                    }
                }
                return true;
            }

            protected override bool BP(RLK context, object state)
            {
                return true;
            }

            public QLH JB()
            {
                ContactGroup group = new ContactGroup(device);
                group.WC = ++lastId;
                base.Add(group);
                return group;
            }

            public QLH JB(string name)
            {
                QLH group = JB();
                group.GE = name;
                return group;
            }

            public QLH UD(int id)
            {
                foreach (QLH group in (IEnumerable<QLH>)this)
                {
                    if (((ANH)group).WC == id)
                    {
                        return group;
                    }
                }
                return null;
            }

            /// <summary>
            /// Exact, case-sensitive match via ==. Returns the first group in list order, or null
            /// when none matches.
            /// </summary>
            public QLH UD(string name)
            {
                foreach (QLH group in (IEnumerable<QLH>)this)
                {
                    if (group.GE == name)
                    {
                        return group;
                    }
                }
                return null;
            }

            void CLH.RemoveAt(int index)
            {
                base.RemoveAt(index);
            }

            QLH CLH.this[int index]
            {
                get
                {
                    return base[index];
                }
            }
        }

        internal class ContactGroup : LZK<ContactGroupRecord>, QLH, XVD, ANH, WKH, YJK
        {
            private VXK device;
            private int memberCount;

            public ContactGroup(VXK device)
            {
                this.device = device;
            }

            public ContactGroup(VXK device, ContactGroupRecord record)
                : this(device)
            {
                AQ = record;
            }

            public string GE
            {
                get
                {
                    return AQ.Name;
                }
                set
                {
                    AQ.Name = value;
                }
            }

            public string KH
            {
                get
                {
                    return AQ.Note;
                }
                set
                {
                    AQ.Note = value;
                }
            }

            /// <summary>
            /// A stored value set from outside; nothing here keeps it equal to JH.Length.
            /// </summary>
            public int LH
            {
                get
                {
                    return memberCount;
                }
                set
                {
                    memberCount = value;
                }
            }

            /// <summary>
            /// Scans every contact on the device and each of its memberships, so every read costs
            /// contacts times memberships and builds a new array. The break adds a contact only
            /// once, even if several memberships name this group. The order follows device.PO.
            /// </summary>
            public FLH[] JH
            {
                get
                {
                    int groupId = WC;
                    List<FLH> members = new List<FLH>();
                    foreach (FLH item in (IEnumerable<FLH>)device.PO)
                    {
                        QYK contact = (QYK)item;
                        foreach (WLH membership in (IEnumerable<WLH>)contact.ZF)
                        {
                            if (membership.RG == groupId)
                            {
                                members.Add(item);
                                break;
                            }
                        }
                    }
                    return members.ToArray();
                }
            }

            public int WC
            {
                get
                {
                    return AQ.Id;
                }
                set
                {
                    AQ.Id = value;
                }
            }

            public string IF
            {
                get
                {
                    return AQ.AccountName;
                }
                set
                {
                    AQ.AccountName = value;
                }
            }

            public string JF
            {
                get
                {
                    return AQ.AccountType;
                }
                set
                {
                    AQ.AccountType = value;
                }
            }

            MMK YJK.LB(DKK context, object state)
            {
                return LB(context, state);
            }
        }

        internal class ContactLabelList : JXK<YKH>, XKH, QJK, UJK, System.Collections.ICollection, System.Collections.IEnumerable, TJK
        {
            private const string ListFileName = "Labels.list";
            private VXK device;

            /// <summary>
            /// Builds the fixed label table. Ids repeat across categories, so every lookup by id
            /// needs the category as well. Order matters: UD returns the first match, and QH
            /// collapses neighbours that have equal display names.
            /// </summary>
            public ContactLabelList(VXK device)
            {
                this.device = device;
                JB(1, EBL.I(484), AWM.I(EBL.I(493), EBL.I(484)), ALH.Phone);
                JB(2, EBL.I(510), AWM.I(EBL.I(523), EBL.I(510)), ALH.Phone);
                // This is a second Phone label with id 2. UD(2, Phone) finds the entry above
                // first, so this one is reached by its key or listed through QH.
                JB(2, EBL.I(544), AWM.I(EBL.I(523), EBL.I(544)), ALH.Phone);
                JB(3, EBL.I(553), AWM.I(EBL.I(562), EBL.I(553)), ALH.Phone);
                JB(4, EBL.I(579), AWM.I(EBL.I(596), EBL.I(579)), ALH.Phone);
                JB(5, EBL.I(619), AWM.I(EBL.I(636), EBL.I(619)), ALH.Phone);
                JB(6, EBL.I(659), AWM.I(EBL.I(670), EBL.I(659)), ALH.Phone);
                JB(7, EBL.I(689), AWM.I(EBL.I(700), EBL.I(689)), ALH.Phone);
                JB(8, EBL.I(719), AWM.I(EBL.I(736), EBL.I(719)), ALH.Phone);
                JB(9, EBL.I(761), AWM.I(EBL.I(768), EBL.I(761)), ALH.Phone);
                JB(10, EBL.I(783), AWM.I(EBL.I(808), EBL.I(783)), ALH.Phone);
                JB(11, EBL.I(839), AWM.I(EBL.I(848), EBL.I(839)), ALH.Phone);
                JB(12, EBL.I(865), AWM.I(EBL.I(874), EBL.I(865)), ALH.Phone);
                JB(13, EBL.I(891), AWM.I(EBL.I(910), EBL.I(891)), ALH.Phone);
                JB(14, EBL.I(935), AWM.I(EBL.I(946), EBL.I(935)), ALH.Phone);
                JB(15, EBL.I(965), AWM.I(EBL.I(976), EBL.I(965)), ALH.Phone);
                JB(16, EBL.I(995), AWM.I(EBL.I(1010), EBL.I(995)), ALH.Phone);
                JB(17, EBL.I(1031), AWM.I(EBL.I(1054), EBL.I(1031)), ALH.Phone);
                JB(18, EBL.I(1083), AWM.I(EBL.I(1104), EBL.I(1083)), ALH.Phone);
                JB(19, EBL.I(1131), AWM.I(EBL.I(1150), EBL.I(1131)), ALH.Phone);
                JB(20, EBL.I(1177), AWM.I(EBL.I(1184), EBL.I(1177)), ALH.Phone);
                // Ids 21 and 22 have their own keys but reuse the display-name arguments of ids 3
                // and 2.
                JB(21, EBL.I(148), AWM.I(EBL.I(562), EBL.I(553)), ALH.Phone);
                JB(22, EBL.I(118), AWM.I(EBL.I(523), EBL.I(510)), ALH.Phone);
                JB(1, EBL.I(484), AWM.I(EBL.I(493), EBL.I(484)), ALH.Email);
                JB(2, EBL.I(553), AWM.I(EBL.I(562), EBL.I(553)), ALH.Email);
                JB(3, EBL.I(689), AWM.I(EBL.I(700), EBL.I(689)), ALH.Email);
                JB(4, EBL.I(510), AWM.I(EBL.I(523), EBL.I(510)), ALH.Email);
                JB(5, EBL.I(1199), AWM.I(EBL.I(700), EBL.I(689)), ALH.Email);
                JB(6, EBL.I(178), AWM.I(EBL.I(700), EBL.I(689)), ALH.Email);
                JB(7, EBL.I(148), AWM.I(EBL.I(562), EBL.I(553)), ALH.Email);
                JB(0, EBL.I(1218), AWM.I(EBL.I(1225), EBL.I(1218)), ALH.InstantMessenger);
                JB(1, EBL.I(1240), AWM.I(EBL.I(1247), EBL.I(1240)), ALH.InstantMessenger);
                JB(2, EBL.I(1262), AWM.I(EBL.I(1273), EBL.I(1262)), ALH.InstantMessenger);
                JB(3, EBL.I(1292), AWM.I(EBL.I(1303), EBL.I(1292)), ALH.InstantMessenger);
                JB(4, EBL.I(1322), AWM.I(EBL.I(1327), EBL.I(1322)), ALH.InstantMessenger);
                JB(5, EBL.I(1340), AWM.I(EBL.I(1363), EBL.I(1340)), ALH.InstantMessenger);
                JB(6, EBL.I(1392), AWM.I(EBL.I(1399), EBL.I(1392)), ALH.InstantMessenger);
                JB(7, EBL.I(1414), AWM.I(EBL.I(1427), EBL.I(1414)), ALH.InstantMessenger);
                JB(8, EBL.I(1448), AWM.I(EBL.I(1469), EBL.I(1448)), ALH.InstantMessenger);
                // Event ids are listed 1, 3, 2, and QH and UD follow this order rather than id
                // order.
                JB(1, EBL.I(1498), AWM.I(EBL.I(1521), EBL.I(1498)), ALH.Event);
                JB(3, EBL.I(1552), AWM.I(EBL.I(1569), EBL.I(1552)), ALH.Event);
                JB(2, EBL.I(689), AWM.I(EBL.I(700), EBL.I(689)), ALH.Event);
                JB(1, EBL.I(484), AWM.I(EBL.I(493), EBL.I(484)), ALH.Address);
                JB(2, EBL.I(553), AWM.I(EBL.I(562), EBL.I(553)), ALH.Address);
                JB(3, EBL.I(689), AWM.I(EBL.I(700), EBL.I(689)), ALH.Address);
                JB(1, EBL.I(553), AWM.I(EBL.I(562), EBL.I(553)), ALH.Organization);
                JB(2, EBL.I(689), AWM.I(EBL.I(700), EBL.I(689)), ALH.Organization);
                JB(1, EBL.I(484), AWM.I(EBL.I(493), EBL.I(484)), ALH.Url);
                JB(2, EBL.I(553), AWM.I(EBL.I(562), EBL.I(553)), ALH.Url);
                JB(3, EBL.I(689), AWM.I(EBL.I(700), EBL.I(689)), ALH.Url);
            }

            /// <summary>
            /// Nothing to load, because the whole table is built in the constructor.
            /// </summary>
            protected override bool CP(RLK context, object state)
            {
                return true;
            }

            protected override bool BP(RLK context, object state)
            {
                return true;
            }

            /// <summary>
            /// No duplicate check: an existing id or key is added again.
            /// </summary>
            public YKH JB(int id, string key, string displayName, ALH category, ZKH origin)
            {
                ContactLabel label = new ContactLabel(id, key, displayName, category, origin);
                base.Add(label);
                return label;
            }

            internal YKH JB(int id, string key, string displayName, ALH category)
            {
                return JB(id, key, displayName, category, ZKH.Predefined);
            }

            public YKH UD(int id, ALH category)
            {
                foreach (YKH label in this)
                {
                    if (label.WC == id && label.TH == category)
                    {
                        return label;
                    }
                }
                return null;
            }

            public YKH UD(string key, ALH category)
            {
                int id;
                // A numeric key is looked up by id only, never against label keys. int.TryParse
                // also accepts surrounding whitespace and a sign, so " 3" finds id 3. Other keys
                // search both predefined and custom labels.
                if (int.TryParse(key, out id))
                {
                    return UD(id, category);
                }
                return UD(key, category, ZKH.Predefined | ZKH.Custom);
            }

            public YKH UD(string key, ALH category, ZKH origin)
            {
                foreach (YKH label in this)
                {
                    // Matches on any shared category bit and any shared origin bit. The key
                    // comparison ignores case and uses the current culture. The first match in
                    // list order wins.
                    if ((label.TH & category) != 0
                        && (label.NH & origin) != 0
                        && string.Compare(key, label.SH, true) == 0)
                    {
                        return label;
                    }
                }
                return null;
            }

            /// <summary>
            /// Keeps only labels that have every bit of category set, whereas lookup by key needs
            /// just one shared bit. A label is skipped when its display name equals that of the
            /// last label kept, so only adjacent duplicates collapse. Because lastName starts
            /// empty, a first label with an empty display name is dropped.
            /// </summary>
            public YKH[] QH(ALH category)
            {
                List<YKH> labels = new List<YKH>();
                string lastName = string.Empty;
                foreach (YKH label in this)
                {
                    if ((label.TH & category) == category && label.GE != lastName)
                    {
                        lastName = label.GE;
                        labels.Add(label);
                    }
                }
                return labels.ToArray();
            }

            YKH XKH.this[int index]
            {
                get
                {
                    return base[index];
                }
            }
        }

        internal class AccountList : JXK<RLH>, DLH, UJK, ICollection<RLH>, IEnumerable<RLH>, System.Collections.IEnumerable, QJK, TJK
        {
            private const string ListFileName = "Accounts.list";
            private VXK device;

            internal AccountList(VXK device)
            {
                this.device = device;
            }

            protected override bool CP(RLK context, object state)
            {
                return true;
            }

            protected override bool BP(RLK context, object state)
            {
                return true;
            }

            public Account JB()
            {
                Account account = new Account();
                base.Add(account);
                return account;
            }

            RLH DLH.JB()
            {
                return JB();
            }

            public RLH JB(string name)
            {
                Account account = JB();
                account.GE = name;
                return account;
            }

            /// <summary>
            /// Case-insensitive, current-culture comparison. The first match wins; null when there
            /// is none.
            /// </summary>
            public RLH UD(string name)
            {
                foreach (RLH account in this)
                {
                    if (string.Compare(account.GE, name, true) == 0)
                    {
                        return account;
                    }
                }
                return null;
            }

            void DLH.RemoveAt(int index)
            {
                RemoveAt(index);
            }

            RLH DLH.this[int index]
            {
                get
                {
                    return base[index];
                }
            }
        }

        internal class SyncMarker
        {
            public SyncMarker()
            {
            }
        }

        internal class RecordParser<TRecord>
        {
            private short headerType;
            private int recordSize;
            private byte recordKind;
            private short fieldCount;
            private int recordId;
            private string format;

            public RecordParser(string format)
            {
                this.format = format;
            }

            protected virtual short HeaderType
            {
                get
                {
                    return this.headerType;
                }
            }

            protected virtual int RecordSize
            {
                get
                {
                    return this.recordSize;
                }
            }

            protected virtual byte RecordKind
            {
                get
                {
                    return this.recordKind;
                }
            }

            protected virtual short FieldCount
            {
                get
                {
                    return this.fieldCount;
                }
            }

            protected virtual int RecordId
            {
                get
                {
                    return this.recordId;
                }
            }

            public string Format
            {
                get
                {
                    return this.format;
                }
            }

            public long MaxTimestamp
            {
                get
                {
                    TimeSpan span = new DateTime(9999, 12, 12) - new DateTime(1970, 1, 1);
                    return (long)span.TotalMilliseconds;
                }
            }

            /// <summary>
            /// Reads the common record header with BitConverter, which uses the machine's byte
            /// order. Layout: 2-byte type, 4-byte size, 1-byte kind, 2-byte field count, 4-byte id.
            /// That makes 13 bytes, or 19 when the type is negative. The returned offset points at
            /// the first field. A buffer shorter than the header throws from BitConverter or the
            /// indexer; the call-log subclasses catch that.
            /// </summary>
            public virtual int Parse(byte[] data, int offset)
            {
                this.headerType = BitConverter.ToInt16(data, offset);
                offset += 2;
                if (this.headerType < 0)
                {
                    // A negative header type carries 6 extra bytes before the size. Example: a
                    // header at offset 0 with type -1 puts the size at offset 8, and Parse returns
                    // 19 instead of 13.
                    offset += 2 * 3;
                }
                this.recordSize = BitConverter.ToInt32(data, offset);
                offset += 4;
                this.recordKind = data[offset];
                offset++;
                this.fieldCount = BitConverter.ToInt16(data, offset);
                offset += 2;
                this.recordId = BitConverter.ToInt32(data, offset);
                offset += 4;
                return offset;
            }

            internal virtual TRecord Record
            {
                get
                {
                    return default(TRecord);
                }
            }
        }

        internal class AccessCallLogParser<TRecord> : RecordParser<TRecord>
            where TRecord : class
        {
            private CallLogEntry entry;

            public AccessCallLogParser(string format)
                : base(format)
            {
            }

            public override int Parse(byte[] data, int offset)
            {
                try
                {
                    offset = base.Parse(data, offset);
                    short length = 0;
                    int consumed = 7;
                    string number = string.Empty;
                    string name = string.Empty;
                    int duration = 0;
                    RKH callType = RKH.UnknownCallType;
                    DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
                    // Each field is a 2-byte length, a 1-byte type and then the payload. The
                    // condition never turns false, so the loop ends only through the breaks below.
                    // Counting starts at 7 and adds 3 plus the length per field. With RecordSize
                    // 30, fields of 8 and 9 bytes bring the count to 18 and then 30, so parsing
                    // stops after the second field.
                    while (consumed > 0)
                    {
                        length = BitConverter.ToInt16(data, offset);
                        offset += 2;
                        byte fieldType = data[offset];
                        offset++;
                        // This check runs after the 3 field-header bytes are consumed. On this
                        // break and the next, the returned offset sits just past that field
                        // header, not past its payload.
                        if (offset + length > data.Length)
                        {
                            break;
                        }
                        // A zero or negative length ends the record. This also stops a negative
                        // length from moving the offset backwards.
                        if (length <= 0)
                        {
                            break;
                        }
                        // A field type seen twice overwrites the earlier value. Unknown types are
                        // stepped over by their length.
                        switch (fieldType)
                        {
                            // The call type is decoded only when Format is exactly "[2-20]",
                            // compared case-sensitively. Any other format leaves it
                            // UnknownCallType.
                            case 2:
                                // callType
                                if (this.Format == "[2-20]")
                                {
                                    // Only the first payload byte counts: 0 is incoming, 1 and 2
                                    // are outgoing, 3 is missed. Any other value stays unknown.
                                    switch (data[offset + 0])
                                    {
                                        case 0x00:
                                            callType = RKH.IncomingCallType;
                                            break;
                                        case 0x01:
                                            callType = RKH.OutgoingCallType;
                                            break;
                                        case 0x02:
                                            callType = RKH.OutgoingCallType;
                                            break;
                                        case 0x03:
                                            callType = RKH.MissedCallType;
                                            break;
                                    }
                                }
                                break;
                            case 3:
                                duration = BitConverter.ToInt32(data, offset);
                                break;
                            case 4:
                                // since 1970-01-01 0:0:0
                                long milliseconds = BitConverter.ToInt64(data, offset);
                                // MaxTimestamp is the millisecond count from 1970-01-01 to
                                // 9999-12-12, which keeps AddMilliseconds inside DateTime's range.
                                // A value at or above it leaves time at the epoch, unconverted.
                                if (this.MaxTimestamp > milliseconds)
                                {
                                    // The epoch value has Kind Unspecified, which ToLocalTime
                                    // treats as UTC. The stored time is therefore that UTC instant
                                    // shifted to the machine's time zone.
                                    time = time.AddMilliseconds(milliseconds).ToLocalTime();
                                }
                                break;
                            case 12:
                                number = Encoding.UTF8.GetString(data, offset, length);
                                break;
                            // Both type codes carry the contact name, decoded as UTF-8; the later
                            // field in the record wins.
                            case 0x1F:
                            case 0x9F:
                                name = Encoding.UTF8.GetString(data, offset, length);
                                break;
                        }
                        offset += length;
                        consumed += 3 + length;
                        if (consumed >= this.RecordSize)
                        {
                            break;
                        }
                    }
                    // The entry is built even when fields were missing, using the defaults:
                    // unknown call type, empty number and name, zero duration and the 1970 epoch.
                    // new char[1] holds one '\0', so Trim strips NUL characters from both ends of
                    // the name.
                    this.entry = new CallLogEntry(callType, number, duration, time, name.Trim(new char[1]));
                    return offset;
                }
                catch (Exception ex)
                {
                    // Trace output stays compiled in because TRACE is defined at the top of the
                    // file. After a failure the returned offset is wherever reading stopped. entry
                    // keeps the value from the previous successful Parse, or stays null.
                    Trace.WriteLine("Parsing Access CallLog failed: " + ex.Message);
                    return offset;
                }
            }

            internal override TRecord Record
            {
                get
                {
                    // Valid only after a Parse that got past building the entry; before that,
                    // entry is null. The cast yields null unless TRecord is CalllogRecord or a
                    // type it converts to by reference.
                    return ((object)this.entry.Record as TRecord);
                }
            }
        }

        internal class PhoneCallLogParser<TRecord> : RecordParser<TRecord>
            where TRecord : class
        {
            private CallLogEntry entry;

            public PhoneCallLogParser(string format)
                : base(format)
            {
            }

            public override int Parse(byte[] data, int offset)
            {
                try
                {
                    offset = base.Parse(data, offset);
                    short length = 0;
                    int consumed = 7;
                    string number = string.Empty;
                    string name = string.Empty;
                    int duration = 0;
                    RKH callType = RKH.UnknownCallType;
                    DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
                    while (consumed > 0)
                    {
                        length = BitConverter.ToInt16(data, offset);
                        offset += 2;
                        byte fieldType = data[offset];
                        offset++;
                        if (offset + length > data.Length)
                        {
                            break;
                        }
                        if (length <= 0)
                        {
                            break;
                        }
                        // Field codes differ from the Access layout: 4 is the call class, 2 the
                        // duration, 3 the time, 5 the number, and 10 and 0x8A the name.
                        switch (fieldType)
                        {
                            // Only the first payload byte counts: 0 is incoming, 1 outgoing, 2
                            // missed; any other value leaves the type unknown. No format check
                            // applies here.
                            case 4:
                                // Call class
                                switch (data[offset + 0])
                                {
                                    case 0x00:
                                        callType = RKH.IncomingCallType;
                                        break;
                                    case 0x01:
                                        callType = RKH.OutgoingCallType;
                                        break;
                                    case 0x02:
                                        callType = RKH.MissedCallType;
                                        break;
                                }
                                break;
                            case 2:
                                // duration
                                duration = BitConverter.ToInt32(data, offset);
                                break;
                            case 3:
                                // since 1970-01-01
                                long milliseconds = BitConverter.ToInt64(data, offset);
                                // As in the Access parser, the Unspecified epoch is treated as UTC
                                // by ToLocalTime.
                                time = time.AddMilliseconds(milliseconds).ToLocalTime();
                                break;
                            case 5:
                                // phonenumber
                                number = Encoding.UTF8.GetString(data, offset, length);
                                break;
                            case 10:
                                // Type 10 turns each byte into one char instead of decoding UTF-8,
                                // and appends to any name already read; 0x8A replaces it instead.
                                // Example: bytes 0x41 0x42 add "AB".
                                for (int i = 0; i < length; i++)
                                {
                                    name += (char)data[offset + i];
                                }
                                break;
                            case 0x8A:
                                name = Encoding.UTF8.GetString(data, offset, length);
                                break;
                        }
                        offset += length;
                        consumed += 3 + length;
                        if (consumed >= this.RecordSize)
                        {
                            break;
                        }
                    }
                    // Missing fields keep their defaults. NUL characters are trimmed from both
                    // ends of the name.
                    this.entry = new CallLogEntry(callType, number, duration, time, name.Trim(new char[1]));
                    return offset;
                }
                catch (Exception ex)
                {
                    // After a failure the returned offset is wherever reading stopped, and entry
                    // keeps its previous value or null.
                    Trace.WriteLine("Parsing WP7 CallLog failed: " + ex.Message);
                    return offset;
                }
            }

            internal override TRecord Record
            {
                get
                {
                    return ((object)this.entry.Record as TRecord);
                }
            }
        }

        internal class CallLogEntry : CalllogRecord
        {
            private CalllogRecord record;

            public CalllogRecord Record
            {
                get
                {
                    return this.record;
                }
            }

            /// <summary>
            /// The parsers hand out Record, the inner object filled here, not this instance. The
            /// number is trimmed of '\0' at both ends; the name arrives already trimmed by the
            /// parsers.
            /// </summary>
            public CallLogEntry(RKH callType, string number, int duration, DateTime time, string contactName)
            {
                this.record = new CalllogRecord();
                this.record.Time = time;
                this.record.Number = number.Trim(new char[1]);
                this.record.ContactName = contactName;
                this.record.Duration = duration;
                this.record.CallType = callType;
            }
        }

        internal class ContactParser<TRecord> : RecordParser<TRecord>
            where TRecord : class
        {
            private List<ContactRecord.AddressPropertyRecord> addresses;
            private List<ContactRecord.NormalPropertyRecord> names;
            private List<ContactRecord.OrganizationPropertyRecord> organizations;
            private List<ContactRecord.NormalPropertyRecord> otherProperties;
            private List<ContactRecord.NormalPropertyRecord> relatedPeople;
            private List<ContactRecord.DatePropertyRecord> dates;
            private List<ContactRecord.StringPropertyRecord> strings;
            private ContactRecord.AddressPropertyRecord homeAddress;
            private ContactRecord.AddressPropertyRecord otherAddress;
            private ContactRecord.NormalPropertyRecord phone;
            private ContactRecord.OrganizationPropertyRecord organization;
            private ContactRecord.NormalPropertyRecord title;
            private ContactRecord.NormalPropertyRecord suffix;
            private ContactRecord.NormalPropertyRecord managerName;
            private ContactRecord.NormalPropertyRecord email;
            private ContactRecord.NormalPropertyRecord jobTitle;
            private ContactRecord.NormalPropertyRecord nickname;
            private ContactRecord.NormalPropertyRecord companyYomi;
            private ContactRecord.NormalPropertyRecord spouse;
            private ContactRecord.NormalPropertyRecord assistant;
            private ContactRecord.NormalPropertyRecord children;
            private ContactRecord.DatePropertyRecord birthday;
            private ContactRecord.DatePropertyRecord changeDate;
            private EZK contact;

            internal override TRecord Record
            {
                get
                {
                    return ((object)this.contact as TRecord);
                }
            }

            /// <summary>
            /// Every list and property holder is created here, so none of them is null after
            /// construction.
            /// </summary>
            public ContactParser(string format)
                : base(format)
            {
                this.addresses = new List<ContactRecord.AddressPropertyRecord>();
                this.names = new List<ContactRecord.NormalPropertyRecord>();
                this.organizations = new List<ContactRecord.OrganizationPropertyRecord>();
                this.otherProperties = new List<ContactRecord.NormalPropertyRecord>();
                this.relatedPeople = new List<ContactRecord.NormalPropertyRecord>();
                this.dates = new List<ContactRecord.DatePropertyRecord>();
                this.strings = new List<ContactRecord.StringPropertyRecord>();
                this.homeAddress = new ContactRecord.AddressPropertyRecord();
                this.otherAddress = new ContactRecord.AddressPropertyRecord();
                this.phone = new ContactRecord.NormalPropertyRecord();
                this.organization = new ContactRecord.OrganizationPropertyRecord();
                this.title = new ContactRecord.NormalPropertyRecord();
                this.suffix = new ContactRecord.NormalPropertyRecord();
                this.managerName = new ContactRecord.NormalPropertyRecord();
                this.email = new ContactRecord.NormalPropertyRecord();
                this.jobTitle = new ContactRecord.NormalPropertyRecord();
                this.nickname = new ContactRecord.NormalPropertyRecord();
                this.companyYomi = new ContactRecord.NormalPropertyRecord();
                this.spouse = new ContactRecord.NormalPropertyRecord();
                this.assistant = new ContactRecord.NormalPropertyRecord();
                this.children = new ContactRecord.NormalPropertyRecord();
                this.birthday = new ContactRecord.DatePropertyRecord();
                this.changeDate = new ContactRecord.DatePropertyRecord();
            }
        }
	}
}
