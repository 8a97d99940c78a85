namespace A
{
    using System.Globalization;

    /// <summary>
    /// Four-sided spacing value. While `all` is true every side holds the same number, and the side
    /// getters return `top`.
    /// </summary>
    public struct HIC
    {
        private bool all;
        private int top;
        private int left;
        private int right;
        private int bottom;

        public static readonly HIC bq;

        public HIC(int all)
        {
            this.all = true;
            // The field is set on all four sides, so switching later to per-side mode keeps
            // consistent values.
            top = left = right = bottom = all;
        }

        public HIC(int left, int top, int right, int bottom)
        {
            this.top = top;
            this.left = left;
            this.right = right;
            this.bottom = bottom;
            // `all` is recomputed, so new HIC(2, 2, 2, 2) behaves like new HIC(2).
            this.all = top == left && top == right && top == bottom;
        }

        static HIC()
        {
            // bq is zero on every side with `all` set.
            bq = new HIC(0);
        }

        /// <summary>
        /// Shared value of all sides, or -1 when they differ. For example, sides (1, 2, 1, 1) give
        /// -1.
        /// </summary>
        public int I
        {
            get
            {
                if (!all)
                {
                    return -1;
                }
                return top;
            }
            set
            {
                // Setting the same value while `all` is already true changes nothing. Otherwise
                // all four sides are overwritten.
                if (!all ||
                    top != value)
                {
                    all = true;
                    top =
                    left =
                    right =
                    bottom = value;
                }
            }
        }

        public int Z
        {
            get
            {
                if (all)
                {
                    return top;
                }
                return bottom;
            }
            set
            {
                // Setting any single side clears `all`, even when the new value equals the others.
                // The other sides keep their stored values.
                if (all ||
                    bottom != value)
                {
                    all = false;
                    bottom = value;
                }
            }
        }

        public int AB
        {
            get
            {
                if (all)
                {
                    return top;
                }
                return left;
            }
            set
            {
                if (all ||
                    left != value)
                {
                    all = false;
                    left = value;
                }
            }
        }

        public int BB
        {
            get
            {
                if (all)
                {
                    return top;
                }
                return right;
            }
            set
            {
                if (all ||
                    right != value)
                {
                    all = false;
                    right = value;
                }
            }
        }

        public int CB
        {
            get
            {
                // No `all` check is needed, because in shared mode `top` holds the shared value.
                return top;
            }
            set
            {
                if (all ||
                    top != value)
                {
                    all = false;
                    top = value;
                }
            }
        }

        public int DB
        {
            get
            {
                // Horizontal total, for example left 3 and right 5 give 8.
                return (AB + BB);
            }
        }

        public int EB
        {
            get
            {
                // Vertical total, top plus bottom.
                return (CB + Z);
            }
        }

        public static HIC fe(HIC first, HIC second)
        {
            return ILC.I(first, second);
        }

        public static HIC ff(HIC first, HIC second)
        {
            return HLC.I(first, second);
        }

        public override bool Equals(object other)
        {
            return (GLC.I(other) != null &&
                    FLC.I((HIC)other, this));
        }

        public static HIC operator +(HIC first, HIC second)
        {
            return new HIC((first.AB + second.AB), (first.CB + second.CB), (first.BB + second.BB), (first.Z + second.Z));
        }

        public static HIC operator -(HIC first, HIC second)
        {
            return new HIC((first.AB - second.AB), (first.CB - second.CB), (first.BB - second.BB), (first.Z - second.Z));
        }

        public static bool operator ==(HIC first, HIC second)
        {
            // Compares sides through the getters, so the `all` flag does not take part in
            // equality.
            return first.AB == second.AB &&
                   first.CB == second.CB &&
                   first.BB == second.BB &&
                   first.Z == second.Z;
        }

        public static bool operator !=(HIC first, HIC second)
        {
            return !FLC.I(first, second);
        }

        public override int GetHashCode()
        {
            // Sides are rotated by 0, 8, 16 and 24 bits, so swapped sides usually hash
            // differently.
            return (AB ^ HIC.FB(CB, 8) ^ HIC.FB(BB, 16) ^ HIC.FB(Z, 24));
        }

        public static int FB(int value, int shift)
        {
            // Rotates left: FB(1, 8) is 256. With shift 0, C# masks the shift count to five bits,
            // so the value comes back unchanged.
            shift = shift % 32;
            return value << shift | value >> 32 - shift;
        }

        public override string ToString()
        {
            // Sides appear in left, top, right, bottom order, formatted with the current culture.
            return ELC.I(new string[]
		{
			LKC.I(132),
			this.AB.ToString(CultureInfo.CurrentCulture),
			LKC.I(145),
			this.CB.ToString(CultureInfo.CurrentCulture),
			LKC.I(156),
			this.BB.ToString(CultureInfo.CurrentCulture),
			LKC.I(171),
			this.Z.ToString(CultureInfo.CurrentCulture),
			LKC.I(188)
		});
        }

        private void ResetAll()
        {
            this.I = 0;
        }

        private void ResetBottom()
        {
            this.Z = 0;
        }

        private void ResetLeft()
        {
            this.AB = 0;
        }

        private void ResetRight()
        {
            this.BB = 0;
        }

        private void ResetTop()
        {
            // Goes through the CB setter, so `all` ends up false even when the value is zero.
            this.CB = 0;
        }
    }
}
