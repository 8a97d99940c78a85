using System.Collections.Generic;
using ZALRELIN.Device;
namespace A
{
    /// <summary>
    /// The group list of one device. Groups are created already attached to that device.
    /// </summary>
    class RDK : DataItemList<VDK, QLH>, CLH, System.Collections.Generic.ICollection<QLH>, System.Collections.Generic.IEnumerable<QLH>, System.Collections.IEnumerable, WJK, UJK, QJK, TJK
    {
        private XDK device;
        private JEK connection;
        private RJK syncState;
        internal RDK(XDK device)
        {
            this.device = device;
            this.connection = device.Connection;
        }
        public MMK KB(BKK callback, object state)
        {
            return null;
        }
        /// <summary>
        /// The new group joins the list at once. Its id comes from the random value set when its
        /// record is created.
        /// </summary>
        public QLH JB()
        {
            VDK group = new VDK(device);
            this.Add(group);
            return group;
        }
        public QLH JB(string name)
        {
            VDK group = new VDK(this.device, name);
            this.Add(group);
            return group;
        }
        QLH CLH.UD(string name)
        {
            return this.UD(name);
        }
        /// <summary>
        /// The name comparison ignores case and uses the current culture. The first matching group
        /// is returned, and null when there is none.
        /// </summary>
        public VDK UD(string name)
        {
            foreach (QLH item in this)
            {
                VDK group = VDKCast.From(item);
                if (string.Compare(group.GE, name, true) == 0)
                {
                    return group;
                }
            }
            return null;
        }
        QLH CLH.UD(int id)
        {
            return this.UD(id);
        }
        /// <summary>
        /// Returns the first group with this id, or null. Ids are random, so nothing here makes
        /// them unique.
        /// </summary>
        public VDK UD(int id)
        {
            foreach (QLH item in this)
            {
                VDK group = VDKCast.From(item);
                if (group.WC == id)
                {
                    return group;
                }
            }
            return null;
        }
        public MMK LB(BKK callback, object state)
        {
            return this.LB(callback, (DKK)null, state);
        }
        public MMK LB(BKK callback, DKK options, object state)
        {
            return null;
        }
        /// <summary>
        /// Reports VJK.None for this list.
        /// </summary>
        public VJK OB
        {
            get { return VJK.None; }
        }
        /// <summary>
        /// Only internal code can change this state. Nothing in this type sets it.
        /// </summary>
        public RJK SyncState
        {
            get { return syncState; }
            internal set { syncState = value; }
        }
        public SJK PB
        {
            get { return SJK.None; }
        }
        void CLH.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }
        QLH CLH.this[int index]
        {
            get { return this[index]; }
        }
        /// <summary>
        /// The version comes from the base list's HZ counter, not from syncState.
        /// </summary>
        int QJK.SyncVersion
        {
            get { return this.HZ; }
        }
    }
}
