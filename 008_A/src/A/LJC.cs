namespace A
{
    using System.Collections.Generic;

    /// <summary>
    /// The groups of a contact manager (NIC.ZF), found by name (any case) and by number. The
    /// manager's load leaves them as they are.
    /// </summary>
    internal class LJC : ZALRELIN.Device.DataItemList<YYB, QLH>, CLH
    {
        private NIC owner;

        internal LJC(NIC owner)
        {
            this.owner = owner;
        }

        public QLH JB(string name)
        {
            YYB group = new YYB(this.owner, name);
            this.Add(group);
            return group;
        }

        public QLH UD(string name)
        {
            foreach (QLH group in (IEnumerable<QLH>)this)
            {
                if (string.Compare(group.GE, name, true) == 0)
                {
                    return group;
                }
            }
            return null;
        }

        public QLH UD(int id)
        {
            foreach (QLH group in (IEnumerable<QLH>)this)
            {
                if (group.WC == id)
                {
                    return group;
                }
            }
            return null;
        }
    }
}
