using System;
using ZALRELIN.Device;
using System.IO;
using System.Drawing;

namespace A {
	/// <summary>
	/// One album: its record holds index, title and path, and its pictures sit in a GFK.
	/// </summary>
	class FFK : A.VVD<FFK.EFK>, A.DOH, A.OJH, A.NJH, A.DNH, A.XVD, A.YJK, A.FNH {
		#region 类型
		public class EFK : WVD
		{
			public int I;
			public string ki;
			public string Z;
			public void EB(int index, string title, string path)
			{
				this.I = index;
				this.ki = title;
				this.Z = path;
			}
        }
		#endregion

		private GFK items = null;
        private QJH category;
        private DJH kind = DJH.I;

        public FFK(JMH entry, QJH category)
            : base()
        {
            this.AQ.EB(0, entry.I, entry.Z);
            this.category = category;
            // Index depends on category: 3 for QJH.I, 4 for None, 0 otherwise. The title/path
            // constructor leaves it at 0 for every category.
            switch (category)
            {
                case QJH.I:
                    this.AQ.I = 3;
                    break;
                case QJH.None:
                    this.AQ.I = 4;
                    break;
                default:
                    this.AQ.I = 0;
                    break;
            }
            this.items = new GFK(this);
        }

        public FFK(string title, string path, QJH category)
            : base()
        {
            this.AQ.EB(0, title, path);
            this.category = category;
            this.items = new GFK(this);
        }

		public GFK IT {
			get { return this.items; }
        }

		FOH DOH.IT {
			get { return this.items; }
		}

		public string Title
		{
			get {
				return this.AQ.ki;
			}
			set {
				// Setting the same title changes nothing. A new title also rebuilds the path as
				// the parent directory plus MGK.I(4607) plus the title.
				if (value != AQ.ki) {
					this.AQ.ki = value;
					this.AQ.Z = Path.GetDirectoryName(this.AQ.Z) + MGK.I(4607) + value;
				}
			}
        }

		public string NC
		{
			get { return this.AQ.Z; }
			set {  this.AQ.Z = value;}
        }

		public QJH Category {
			get { return this.category; }
        }

        public DJH XC
        {
			get { return this.kind; }
        }

		public object WC {
			get {
				return this.AQ.I;
			}
			set {
                if (AQ != null)
                {
                    Int32.TryParse(value.ToString(), out AQ.I);
                }
			}
		}

		#region “DNH”的成员

		public MMK LB(DKK filter, object state)
		{
			return null;
        }

		#endregion

		public MMK YB(VYJ request, Size size, BKK callback, object state)
		{
			return null;
		}
	}
}
