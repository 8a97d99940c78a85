using System;
using ZALRELIN.Device;
namespace A
{
    /// <summary>
    /// One contact group. Id, name and the text values live in the AQ record. The member count is
    /// held on the group itself.
    /// </summary>
    class VDK : VVD<VDK.UDK>, QLH, XVD, ANH, WKH, YJK
    {
        private XDK device;
        private int memberCount;
        internal VDK(XDK device)
        {
            this.device = device;
        }
        /// <summary>
        /// Only the name is written to the record. The id already holds the random value from the
        /// UDK constructor.
        /// </summary>
        internal VDK(XDK device, string name)
        {
            this.device = device;
            this.AQ.Z = name;
        }
        /// <summary>
        /// The copy gets id, name, member count, IF and JF. KH is not copied. The copy is built
        /// with this group's device.
        /// </summary>
        public object HF()
        {
            VDK copy = new VDK(this.device, this.GE);
            copy.WC = this.WC;
            copy.LH = this.memberCount;
            copy.IF = this.IF;
            copy.JF = this.JF;
            return copy;
        }
        public MMK LB(DKK options, object state)
        {
            return null;
        }
        /// <summary>
        /// Returns CIK.I(0), whatever LH holds.
        /// </summary>
        public FLH[] JH
        {
            get { return CIK.I(0); }
        }
        public int WC
        {
            get
            {
                return this.AQ.I;
            }
            set
            {
                this.AQ.I = value;
            }
        }
        public string GE
        {
            get
            {
                return this.AQ.Z;
            }
            set
            {
                this.AQ.Z = value;
            }
        }
        public string KH
        {
            get
            {
                return this.AQ.AB;
            }
            set
            {
                this.AQ.AB = value;
            }
        }
        public string IF
        {
            get
            {
                return this.AQ.BB;
            }
            set
            {
                this.AQ.BB = value;
            }
        }
        public string JF
        {
            get
            {
                return this.AQ.CB;
            }
            set
            {
                this.AQ.CB = value;
            }
        }
        /// <summary>
        /// Stored outside the AQ record, so setting it leaves the record unchanged.
        /// </summary>
        public int LH
        {
            get
            {
                return this.memberCount;
            }
            set
            {
                this.memberCount = value;
            }
        }
        public class UDK : WVD
        {
            public int I;
            public string gu;
            public string Z;
            public string AB;
            public string BB;
            public string CB;
            public string DB;
            public int gv;
            public bool gw;
            /// <summary>
            /// Each record starts with a random id in 0..int.MaxValue-1.
            /// </summary>
            public UDK()
            {
                // Seeding from a new Guid's hash rather than the clock stops records created in
                // the same tick from drawing the same id.
                Random random = new Random(Guid.NewGuid().GetHashCode());
                this.I = random.Next();
            }
            public void EB()
            {
            }
        }
    }
}
