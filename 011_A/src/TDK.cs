using System;
using System.Collections.Generic;
namespace A
{
    /// <summary>
    /// Account list. Items cannot be added through this type: both JB overloads throw. OB reports
    /// Get | View.
    /// </summary>
    class TDK : System.Collections.Generic.List<RLH>, DLH, System.Collections.Generic.ICollection<RLH>, System.Collections.Generic.IEnumerable<RLH>, System.Collections.IEnumerable, QJK
    {
        private JEK connection;
        private RJK syncState;
        private int syncVersion;
        internal TDK(JEK connection)
        {
            this.connection = connection;
            // The version starts at 0, and nothing in this type changes it.
            this.syncVersion = 0;
        }
        public MMK KB(BKK callback, object state)
        {
            return null;
        }
        /// <summary>
        /// Callers must not create accounts here. This always throws NotSupportedException.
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
        /// The name match ignores case and uses the current culture. It returns the first match, or
        /// null.
        /// </summary>
        public RLH UD(string name)
        {
            foreach (RLH item in this)
            {
                if (string.Compare(item.GE, name, true) == 0)
                {
                    return item;
                }
            }
            return null;
        }
        public VJK OB
        {
            get { return VJK.Get | VJK.View; }
        }
        public RJK SyncState
        {
            get { return syncState; }
            internal set { syncState = value; }
        }
        public int SyncVersion
        {
            get { return syncVersion; }
        }
        public SJK PB
        {
            get { return SJK.None; }
        }
        /// <summary>
        /// Forwards to List.RemoveAt, which throws ArgumentOutOfRangeException for an index outside
        /// the list.
        /// </summary>
        void DLH.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }
        RLH DLH.this[int index]
        {
            get { return this[index]; }
        }
    }
}
