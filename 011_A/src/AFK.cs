using System;
using ZALRELIN.Device;
using System.IO;
using System.Drawing;

namespace A {
	/// <summary>
	/// Wraps one file entry on the device. ZEK holds a snapshot copied from the JMH at
	/// construction, and all reads and writes go to the device through the path NC.
	/// </summary>
	class AFK : A.VVD<AFK.ZEK>, A.XNH, A.ZIH, A.YIH, A.XIH, A.WIH, A.XVD, A.YJK, A.BJH, A.DNH
    {
        #region 类型
        public class ZEK : WVD
        {
            public int I;
            public string jw;
            public string Z;
            public string AB;
            public string BB;
            public long jx = 0;
            public DateTime jy;
            public DateTime jz;
            public CJH ka = CJH.I;
            public ZALRELIN.Device.MediaType kb = ZALRELIN.Device.MediaType.Music;
            /// <summary>
            /// Name is the file name without its extension, and the extension has no dot. For
            /// example, "IMG_1.jpg" gives "IMG_1" and "jpg". Both dates come from entry.DB, so
            /// created and modified are always equal.
            /// </summary>
            public void EB(A.JMH entry)
            {
                this.I = 0;
                this.jw = System.IO.Path.GetFileNameWithoutExtension(entry.I);
                this.Z = entry.I;
                this.AB = System.IO.Path.GetExtension(entry.I).TrimStart('.');
                this.BB = entry.Z;
                this.jx = entry.AB;
                this.jy = entry.DB;
                this.jz = entry.DB;
                // Uses the same marker test as IFK: CJH.I when the device path contains it, CJH.Z
                // otherwise.
                this.ka = entry.Z.Contains(MGK.I(4391)) ? CJH.I : CJH.Z;
            }
        }
        #endregion

		private UEK device = null;

		public AFK(UEK device, A.JMH entry)
            : base()
        {
            this.device = device;
            AQ.EB(entry);
        }

		public MMK WB(ZYJ request, BKK callback, object state)
		{
			// Both request paths pass NC (the device path), not the display name GC.
			return this.device.I(NC, request, callback, state);
		}

		public MMK EC(VYJ request, BKK callback, object state)
		{
			return this.device.Z(NC, request, callback, state);
		}

		public MMK YB(VYJ request, Size size, BKK callback, object state)
		{
			// Never asks the device. The request is answered with a GMK built from false.
			return new GMK(false, callback, state);
		}

		public MMK XB(ZYJ request, BKK callback, object state)
		{
			throw new NotSupportedException();
		}

		public Stream FC(PUK access, FileOptions options)
		{
			return this.device.DB(NC, access, options);
		}

		#region “XNH”的成员
		public string GC {
			get { return AQ.jw; }
			// Renames only the in-memory value. NC, and so the device file, stays as it is.
			set { AQ.jw = value; }
		}

		public string JC {
			get { return AQ.Z; }
        }

        public string LC {
			get { return AQ.AB; }
        }

		public string NC {
			get { return AQ.BB; }
		}

		public long SC {
			get { return AQ.jx; }
        }

        public DateTime PC {
			get { return AQ.jy; }
        }

        public DateTime BD {
			get { return AQ.jz; }
        }

        public CJH CD {
			get { return AQ.ka; }
        }

        public ZALRELIN.Device.MediaType AD {
			get { return AQ.kb; }
        }

        public DJH XC
        {
            get { return DJH.I; }
        }

        public ZALRELIN.Device.MediaCategoryType TK
        {
            get { return ZALRELIN.Device.MediaCategoryType.BA; }
        }

		#endregion

		#region “XIH”的成员

		public object WC {
			get { return this.AQ.I; }
        }

		#endregion

		#region “BJH”的成员

		public double RK {
			get { return 0.00; }
		}

        #endregion

        #region “DNH”的成员

        public string DD
        {
            get { return string.Empty; }
        }
        public string UK
        {
            get { return string.Empty; }
            set { }
        }

        public string VK
        {
            get { return string.Empty; }
            set { }
        }

        public string WK
        {
            get { return string.Empty; }
            set { }
        }

        public int XK
        {
            get { return 0; }
            set { }
        }

        public MMK LB(DKK filter, object state)
        {
            throw new NotSupportedException();
        }

        public MMK GZ(string name, BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        #endregion
	}
}
