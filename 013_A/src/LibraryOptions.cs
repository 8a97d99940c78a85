namespace A {

	public class LibraryOptions : KTG {
		internal LibraryOptions(LUG chunk, GTG byteOrder) : base(chunk, SVG.I(92), SVG.I(1751), SVG.I(2305), byteOrder, 0) {
		}

		protected override JTG I(LUG chunk) {
			return new NTG((GUG)chunk, g);
		}

		public void SetOption(BVG option, bool enabled) {
			// HB is stored with the opposite sense, so the requested value is flipped before the
			// bit is written.
			enabled = option != BVG.HB ? enabled : !enabled;
			if (enabled) {
				i.Data[(int)option] &= 254;
			} else {
				i.Data[(int)option] |= 1;
			}
		}

		public bool GetOption(BVG option) {
			// Only bit 0 of the option's byte is used, and a clear bit means enabled. The other
			// bits are left as they are.
			bool enabled = (i.Data[(int)option] & 1) == 0;
			return option != BVG.HB ? enabled : !enabled;
		}
	}
}
