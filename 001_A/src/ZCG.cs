/*
 * An immutable pair of id and name for one tag value; LoadTask creates them with id 0.
 */
namespace A {
    using System;

    internal class ZCG : ZNH, CNH
    {
        private long id;
        private string name;

        public ZCG(long id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public string GC
        {
            get
            {
                return this.name;
            }
        }

        public long WC
        {
            get
            {
                return this.id;
            }
        }
    }
}
