/*
 * Event arguments carrying one GUG value, set in the constructor and then only readable.
 */
using System;

namespace A
{
    public class IUG : EventArgs
    {
        private GUG bd;
        public IUG(GUG I) { bd = I; }
        public GUG I { get { return bd; } }
    }
}
