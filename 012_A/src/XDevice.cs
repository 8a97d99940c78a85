using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

using ZALRELIN.Device.BlackBerry;

namespace A
{
    /// <summary>
    /// Message store of one device: a thread list and a flat message list, both created with it.
    /// </summary>
    class IBC : JOH
    {
        private AXB device;
        internal JBC threads;
        internal KBC messages;
        private KOH messageHandlers;

        public IBC(AXB device)
        {
            this.device = device;
            threads = new JBC(this);
            messages = new KBC(this);
        }

        public ROH PM(string number, string content, SOH type, BKK callback, out MMK operation)
        {
            operation = null;
            return null;
        }

        public MMK AB(BKK callback, object state)
        {
            return null;
        }

        private void OnCompleted(object sender, CKK e)
        {
        }

        /// <summary>
        /// Lock-free add and remove. Each loop retries until CompareExchange finds messageHandlers
        /// unchanged since it was read, so a handler added or removed at the same time on another
        /// thread is not lost. Removing a handler that is not there leaves the list as it was;
        /// removing the last one sets it to null.
        /// </summary>
        public event KOH YM
        {
            add
            {
                KOH current = messageHandlers;
                KOH previous;
                do
                {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange<KOH>(ref messageHandlers, (KOH)Delegate.Combine(previous, value), current);
                }
                while ((object)current != (object)previous);
            }
            remove
            {
                KOH current = messageHandlers;
                KOH previous;
                do
                {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange<KOH>(ref messageHandlers, (KOH)Delegate.Remove(previous, value), current);
                }
                while ((object)current != (object)previous);
            }
        }

        public AXB Device
        {
            get
            {
                return device;
            }
        }

        /// <summary>
        /// The thread list takes precedence. While it is syncing, messages are summed across every
        /// thread's IT, so threads holding 3 and 4 give 7. Otherwise the flat list's Count is used
        /// while that list is syncing, and 0 when neither is.
        /// </summary>
        public int TM
        {
            get
            {
                if (threads.SyncState == RJK.Syncing)
                {
                    int total = 0;
                    foreach (OBC thread in threads)
                    {
                        // Each thread's IT must implement ICollection, or the cast throws
                        // InvalidCastException.
                        total += ((ICollection)thread.IT).Count;
                    }
                    return total;
                }
                if (messages.SyncState == RJK.Syncing)
                {
                    return messages.Count;
                }
                return 0;
            }
        }

        public NOH ET
        {
            get
            {
                return threads;
            }
        }

        public MOH FT
        {
            get
            {
                return messages;
            }
        }

        public POH IB
        {
            get
            {
                return POH.Smses;
            }
        }
    }

    class JBC : ZALRELIN.Device.DataItemList<OBC, OOH>, NOH, WJK, UJK, QJK, TJK
    {
        private IBC owner;
        private RJK syncState;

        public JBC(IBC owner)
        {
            this.owner = owner;
        }

        public OOH JB(int id)
        {
            return null;
        }

        public OOH JB(int id, string[] numbers, DateTime time)
        {
            return null;
        }

        /// <summary>
        /// Linear scan on the ANH id that returns the first match, or null. Every item must be an
        /// ANH, or the cast throws.
        /// </summary>
        public OOH UD(int id)
        {
            foreach (OOH thread in this)
            {
                if (((ANH)thread).WC == id)
                {
                    return thread;
                }
            }
            return null;
        }

        public OOH UD(string[] numbers)
        {
            foreach (OOH thread in this)
            {
                if (SUK.I(thread.HO, numbers))
                {
                    return thread;
                }
            }
            return null;
        }

        public MMK LB(BKK callback, DKK operation, object state)
        {
            return null;
        }

        /// <summary>
        /// A DCC is started only when owner.Device.PC is true. Otherwise a new RLK is returned
        /// without FB being called.
        /// </summary>
        public MMK KB(BKK callback, object state)
        {
            if (owner.Device.PC)
            {
                DCC operation = new DCC(owner, callback, state);
                operation.FB();
                return operation;
            }
            return new RLK();
        }

        public MMK LB(BKK callback, object state)
        {
            return null;
        }

        public IBC Owner
        {
            get
            {
                return owner;
            }
        }

        public VJK OB
        {
            get
            {
                return VJK.Priority;
            }
        }

        public RJK SyncState
        {
            get
            {
                return syncState;
            }
            // Only code in this assembly can change the sync state; TM reads it.
            internal set
            {
                syncState = value;
            }
        }

        public SJK PB
        {
            get
            {
                return SJK.ReadOnly;
            }
        }

        void NOH.Clear()
        {
            base.Clear();
        }

        bool NOH.UL(OOH item)
        {
            return base.Remove(item);
        }

        void NOH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        OOH NOH.this[int index]
        {
            get { return base[index]; }
        }

        /// <summary>
        /// The sync version comes from the base list's HZ.
        /// </summary>
        int QJK.SyncVersion
        {
            get
            {
                return base.HZ;
            }
        }
    }

    class KBC : ZALRELIN.Device.DataItemList<LBC, ROH>, MOH, WJK, UJK, QJK, TJK
    {
        private IBC owner;
        private OBC thread;
        private RJK syncState;

        /// <summary>
        /// Per-thread list; the owner is taken from the thread's GZ.
        /// </summary>
        public KBC(OBC thread)
        {
            this.thread = thread;
            owner = thread.GZ;
            this.thread = thread;
        }

        /// <summary>
        /// Device-wide list with no thread.
        /// </summary>
        public KBC(IBC owner)
        {
            this.owner = owner;
        }

        public ROH JB(SOH type, string number, string content)
        {
            return null;
        }

        public ROH UD(int id)
        {
            foreach (ROH message in this)
            {
                if (((ANH)message).WC == id)
                {
                    return message;
                }
            }
            return null;
        }

        public MMK KB(BKK callback, object state)
        {
            return null;
        }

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
            get
            {
                return VJK.Priority;
            }
        }

        public RJK SyncState
        {
            get
            {
                return syncState;
            }
            set
            {
                syncState = value;
            }
        }

        public SJK PB
        {
            get
            {
                return SJK.ReadOnly;
            }
        }

        void MOH.Clear()
        {
            base.Clear();
        }

        bool MOH.UL(ROH item)
        {
            return base.Remove(item);
        }

        void MOH.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        ROH MOH.this[int index]
        {
            get { return base[index]; }
        }

        int QJK.SyncVersion
        {
            get
            {
                return base.HZ;
            }
        }
    }

    class LBC : VVD<SmsRecord>, ROH, QOH, XVD, ANH, YJK
    {
        private OBC thread;
        private NBC attachments;

        /// <summary>
        /// Time is taken from DateTime.Now, which is local time.
        /// </summary>
        public LBC(OBC thread, string number, string content, SOH type)
        {
            this.thread = thread;
            AQ.Number = number;
            AQ.Content = content;
            AQ.SmsType = type;
            AQ.Time = DateTime.Now;
            attachments = new NBC(this);
        }

        /// <summary>
        /// Wraps a device record with one MBC per attachment, in the same order. record.Attachments
        /// must not be null. The attachment list is marked Syncing after it is filled, even when it
        /// is empty.
        /// </summary>
        public LBC(OBC thread, SmsRecord record)
        {
            this.thread = thread;
            AQ = record;
            attachments = new NBC(this);
            BB10SmsAttachRecord attachment;
            BB10SmsAttachRecord[] records = record.Attachments;
            for (int i = 0; i < records.Length; i++)
            {
                attachment = records[i];
                MBC item = new MBC(this, attachment);
                attachments.Add(item);
            }
            attachments.SyncState = RJK.Syncing;
        }

        public MMK LB(DKK operation, object state)
        {
            return null;
        }

        public OBC Thread
        {
            get
            {
                return thread;
            }
        }

        public UOH GT
        {
            get
            {
                return attachments;
            }
        }

        public string SN
        {
            get
            {
                return AQ.Number;
            }
            set
            {
                AQ.Number = value;
            }
        }

        public string TN
        {
            get
            {
                return AQ.Subject;
            }
            set
            {
                AQ.Subject = value;
            }
        }

        public string UN
        {
            get
            {
                return AQ.Content;
            }
            set
            {
                AQ.Content = value;
            }
        }

        public SOH VN
        {
            get
            {
                return AQ.SmsType;
            }
            set
            {
                AQ.SmsType = value;
            }
        }

        public DateTime WN
        {
            get
            {
                return AQ.Time;
            }
            set
            {
                AQ.Time = value;
            }
        }

        public WOH XN
        {
            get
            {
                return AQ.SendState;
            }
            set
            {
                AQ.SendState = value;
            }
        }

        public string YN
        {
            get
            {
                return AQ.ContactId;
            }
            set
            {
                AQ.ContactId = value;
            }
        }

        public int ZN
        {
            get
            {
                return AQ.ThreadId;
            }
        }

        public bool AO
        {
            get
            {
                return AQ.Locked;
            }
            set
            {
                AQ.Locked = value;
            }
        }

        public bool BO
        {
            get
            {
                return AQ.Read;
            }
            set
            {
                AQ.Read = value;
            }
        }

        public int WC
        {
            get
            {
                return AQ.Id;
            }
        }
    }

    class MBC : VVD<BB10SmsAttachRecord>, TOH, XIH, WIH, XVD, YJK, DNH
    {
        private LBC message;

        public MBC(LBC message, string title, string fileName, string mimeType, ZALRELIN.Device.MediaType type)
        {
            this.message = message;
            // Id is the message's WC, plus the attachments already on the message, plus 200:
            // message 15 with 2 attachments gives 217. GT is counted before this attachment is
            // added.
            AQ.Id = message.WC + ((ICollection)message.GT).Count + 200;
            AQ.Title = title;
            AQ.FileName = fileName;
            AQ.MimeType = mimeType;
            AQ.MediaType = type;
        }

        public MBC(LBC message, BB10SmsAttachRecord record)
        {
            this.message = message;
            AQ = record;
        }

        /// <summary>
        /// LGC.I is tried first. Only when it gives null, and the attachment is a video whose file
        /// exists, is a thumbnail made from the file; otherwise the result can be null.
        /// </summary>
        public System.Drawing.Image KO(Size size)
        {
            System.Drawing.Image thumbnail = LGC.I;
            if (thumbnail == null)
            {
                if (AD == ZALRELIN.Device.MediaType.Video)
                {
                    if (File.Exists(NC))
                    {
                        thumbnail = new LPH(AQ.Path).I(size);
                    }
                }
            }
            return thumbnail;
        }

        /// <summary>
        /// Null when the file at NC does not exist. Otherwise this returns the LPH stream opened
        /// with mode and options.
        /// </summary>
        public Stream FC(PUK mode, FileOptions options)
        {
            if (File.Exists(NC))
            {
                return new LPH(NC).I(mode, options);
            }
            return null;
        }

        /// <summary>
        /// Unlike FC and YB, this does not check that the file exists.
        /// </summary>
        public MMK EC(VYJ request, BKK callback, object state)
        {
            return new LPH(NC).I(request, callback, state);
        }

        /// <summary>
        /// Null when the file at NC is missing.
        /// </summary>
        public MMK YB(VYJ request, Size size, BKK callback, object state)
        {
            if (File.Exists(NC))
            {
                return new LPH(AQ.Path).I(request, size, callback, state);
            }
            return null;
        }

        public MMK LB(DKK operation, object state)
        {
            return null;
        }

        public LBC Message
        {
            get
            {
                return message;
            }
        }

        public string JC
        {
            get
            {
                return AQ.FileName;
            }
        }

        public string NC
        {
            get
            {
                return AQ.Path;
            }
        }

        public string LC
        {
            get
            {
                return AQ.Extension;
            }
        }

        public string DD
        {
            get
            {
                return AQ.MimeType;
            }
        }

        public CJH CD
        {
            get
            {
                return AQ.StoreMedium;
            }
        }

        /// <summary>
        /// Attachments always report DJH.Default.
        /// </summary>
        public DJH XC
        {
            get
            {
                return DJH.Default;
            }
        }

        public string GC
        {
            get
            {
                return AQ.Title;
            }
            set
            {
                AQ.Title = value;
            }
        }

        public ZALRELIN.Device.MediaType AD
        {
            get
            {
                return AQ.MediaType;
            }
        }

        public long SC
        {
            get
            {
                return AQ.Size;
            }
        }

        public DateTime PC
        {
            get
            {
                return AQ.AddedTime;
            }
        }

        public DateTime BD
        {
            get
            {
                return AQ.ModifiedTime;
            }
        }

        /// <summary>
        /// The Id is returned boxed as an object.
        /// </summary>
        public object WC
        {
            get
            {
                return AQ.Id;
            }
        }
    }
}
