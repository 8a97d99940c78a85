namespace A
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The records of one section, made from the section's child blocks by the subclass's factory
    /// I. A record's constructor checks its block's tag, so children of another kind are passed
    /// over. Adding and removing a record adds and removes its block among the children.
    /// </summary>
    public abstract class KTG : IEnumerable
    {
        protected LUG i;
        protected GTG g;
        /// <summary>
        /// The data length of a new record.
        /// </summary>
        protected int j;
        private List<JTG> items = new List<JTG>();

        /// <summary>
        /// The three names are the ones the subclasses give their section; nothing here reads them.
        /// </summary>
        protected KTG(LUG content, string name1, string name2, string name3, GTG byteOrder, int length)
        {
            this.i = content;
            this.g = byteOrder;
            this.j = length;
            foreach (GUG child in content.Childs)
            {
                LUG chunk = XVG.I(child);
                if (chunk == null)
                {
                    continue;
                }
                JTG item;
                try
                {
                    item = this.I(chunk);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                this.Z(item);
            }
        }

        protected abstract JTG I(LUG content);

        protected virtual void Z(JTG item)
        {
            this.items.Add(item);
        }

        protected void BB(JTG item)
        {
            this.i.Childs.Add(item.Block);
            this.Z(item);
        }

        /// <summary>
        /// False for null, which is what the finders give for a missing record.
        /// </summary>
        protected bool el(JTG item)
        {
            if ((item == null) || !this.items.Remove(item))
            {
                return false;
            }
            this.i.Childs.Remove(item.Block);
            return true;
        }

        public object this[int index]
        {
            get
            {
                return this.items[index];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }
}
