/*
 * Declares an empty class and an abstract list base whose LB answers at once with a GMK built with
 * false, doing no work.
 */
using System;

namespace A {
    internal class KZK {
    }
}

namespace A {
    internal abstract class LZK<TItem> :
       VVD<TItem>
       where TItem : class, ICloneable, new() {
        public LZK() {
        }
        public MMK LB(DKK callback, object state) {
            return new GMK(false, callback, state);
        }
    }
}
