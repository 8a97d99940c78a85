using System;
using System.Drawing;
using System.IO;
using ZALRELIN.Device;

namespace A {
	/// <summary>
	/// One picture file on the device. HFK is a snapshot of the JMH, and file access goes through
	/// the device path NC.
	/// </summary>
	class IFK : A.VVD<IFK.HFK>, A.BOH, A.AJH, A.YIH, A.XIH, A.WIH, A.XVD, A.YJK, A.DNH {

		#region 类型
		public class HFK : WVD
		{
			public int I;
			public string kl;
			public string Z;
			public string AB;
			public string BB;
			public long km = 0;
            public DateTime kn;
            public DateTime ko;
			/// <summary>
			/// Both values stay 0 unless set through BM or CM.
			/// </summary>
			public double kr = 0.00;
			public double ks = 0.00;
            public CJH kp = CJH.I;
            public ZALRELIN.Device.MediaType kq = ZALRELIN.Device.MediaType.Picture;
			public void EB(JMH entry)
			{
				this.I = 0;
				this.kl = System.IO.Path.GetFileNameWithoutExtension(entry.I);
				this.Z = entry.I;
				this.AB = System.IO.Path.GetExtension(entry.I).TrimStart('.');
				this.BB = entry.Z;
				this.km = entry.AB;
				this.kn = entry.DB;
                this.ko = entry.DB;
                kp = entry.Z.Contains(MGK.I(4391)) ? CJH.I : CJH.Z;

			}
        }
		#endregion

		private DOH folder = null;
		private UEK device = null;

		public IFK(DOH folder, UEK device, JMH entry)
			: base()
		{
			this.folder = folder;
			this.device = device;
			AQ.EB(entry);
		}

        public DOH GZ
		{
			get { return this.folder; }
        }

		public MMK EC(VYJ request, BKK callback, object state)
		{
			return this.device.Z(NC, request, callback, state);
		}

		public MMK WB(ZYJ request, BKK callback, object state)
		{
			return this.device.I(NC, request, callback, state);
		}

		/// <summary>
		/// Answered with a GMK built from false, without calling the device.
		/// </summary>
		public MMK YB(VYJ request, Size size, BKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		public MMK XB(ZYJ request, BKK callback, object state)
		{
			throw new NotSupportedException();
		}

        #region “XNH”的成员

        public string GC
        {
            get { return this.AQ.kl; }
            // Changes only the display name. NC keeps the device path.
            set { this.AQ.kl = value;}
        }
        public string JC
        {
            get { return this.AQ.Z; }
        }
        public string LC
        {
            get { return this.AQ.AB; }
        }
        public string DD
        {
            get { return string.Empty; }
        }

		public string NC
		{
			get { return this.AQ.BB; }
		}

		public long SC {
			get { return this.AQ.km; }
        }

        public System.DateTime PC
		{
			get { return this.AQ.kn; }
        }

        public System.DateTime BD
		{
			get { return this.AQ.ko; }
        }

        public CJH CD {
			get { return this.AQ.kp; }
        }

        public DJH XC
        {
			get { return DJH.I; }
        }

        public ZALRELIN.Device.MediaType AD {
			get { return this.AQ.kq; }
        }

		public ZALRELIN.Device.MediaCategoryType TK
        {
			get { return ZALRELIN.Device.MediaCategoryType.NA; }
        }

        #endregion

        #region “DNH”的成员

		/// <summary>
		/// Settable int id. The DNH.WC view below is read-only and boxed, and GFK.UD compares
		/// against that view.
		/// </summary>
		public int WC
        {
			get { return this.AQ.I; }
			set { this.AQ.I = value; }
        }

        object DNH.WC
		{
			get { return this.AQ.I; }
		}

		#endregion

		#region “YIH”的成员

		public double BM {
			get { return this.AQ.ks; }
			set { this.AQ.ks = value; }
        }

		public double CM {
			get { return this.AQ.kr; }
			set { this.AQ.kr = value; }
        }

		/// <summary>
		/// Size and orientation are fixed values, not read from the file.
		/// </summary>
		public Size SK {
			get { return Size.Empty; }
        }

        public ZALRELIN.Device.PhotoOrientation AM {
            get { return ZALRELIN.Device.PhotoOrientation.I; }
        }

		public MMK LB(DKK filter, object state)
		{
			throw new NotSupportedException();
		}
		#endregion

		#region “XIH”的成员

		public Stream FC(PUK access, FileOptions options)
		{
			return this.device.DB(NC, access, options);
		}

		#endregion
	}
}
