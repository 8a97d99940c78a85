using System;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{

    /// <summary>
    /// Call record wrapper; AQ holds the serialized record.
    /// </summary>
    internal class TXK : LZK<CalllogRecord>, QKH, XVD, BNH, YJK
    {
        private RXK owner;

        // Methods
        public TXK(RXK owner, CalllogRecord record)
        {
            this.owner = owner;
            this.AQ = record;
        }

        /// <summary>
        /// New records start as read. Id keeps the record default until the list assigns WC.
        /// </summary>
        public TXK(RXK owner, string number, DateTime time, TimeSpan duration, RKH callType)
        {
            this.owner = owner;
            this.AQ.Number = number;
            // Stored through OXK.I and read back through OXK.Z, so WN converts back the other way.
            this.AQ.Time = OXK.I(time);
            // Duration is kept as fractional seconds: 90.5 s is stored as 90.5.
            this.AQ.Duration = duration.TotalSeconds;
            this.AQ.CallType = callType;
            this.AQ.Read = true;
        }

        MMK YJK.LB(DKK itemHandler, object state)
        {
            return this.LB(itemHandler, state);
        }


        // Properties
        public string SN
        {
            get
            {
                return this.AQ.Number;
            }
        }

        public DateTime WN
        {
            get
            {
                return OXK.Z(this.AQ.Time);
            }
        }

        public TimeSpan RK
        {
            get
            {
                // FromSeconds rounds the stored seconds to the nearest millisecond.
                return TimeSpan.FromSeconds(this.AQ.Duration);
            }
        }

        public RKH VQ
        {
            get
            {
                return this.AQ.CallType;
            }
        }

        public int YN
        {
            get
            {
                return this.AQ.ContactId;
            }
        }

        public string OE
        {
            get
            {
                return this.AQ.ContactName;
            }
        }

        public int WC
        {
            get
            {
                return this.AQ.Id;
            }
            set
            {
                this.AQ.Id = value;
            }
        }

        public bool BO
        {
            get
            {
                return this.AQ.Read;
            }
            set
            {
                this.AQ.Read = value;
            }
        }
    }
}
