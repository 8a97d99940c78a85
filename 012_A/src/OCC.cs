using System;
using System.IO;
using System.Drawing;

using ZALRELIN.Device;
using ZALRELIN.Device.Media;
using ZALRELIN.Device.MediaManager;
using ZALRELIN.Device.BlackBerry;
using ZALRELIN.Device.MediaManager.Media;
using ZALRELIN.Device.MediaManager.MetaData;

namespace A
{
	/// <summary>
	/// A media item backed by one file on disk. All per-item state lives in the NCC record held in
	/// AQ.
	/// </summary>
	internal class OCC : VVD<OCC.NCC>, RNH, YJK, ZIH, YIH, XIH, WIH, BJH, XVD, DNH, AJH
	{
		internal class NCC : WVD
		{
			public Size I;

			public long ob;
			public string oc;
			public string Z;
			public string AB;
			public string BB;
			public double od;
			public long oe;
			public string CB;
			public CJH of;
			public MediaType og;
			public MediaCategoryType oh;
			public DateTime oi;
			public DateTime oj;
			public string DB;
			public string EB;
			public string FB;
			public int ok;

			/// <summary>
			/// Sets defaults only (empty CB, CJH.CB, MediaType.Z, MediaCategoryType.AB). No file is
			/// touched.
			/// </summary>
			public NCC()
			{
				this.I = new Size();
				Size size = default(Size);
				WGC.I(ref size);
				this.I = size;
				this.CB = string.Empty;
				this.of = CJH.CB;
				this.og = MediaType.Z;
				this.oh = MediaCategoryType.AB;
			}

			/// <summary>
			/// Reads file data once, here. Later changes to the file are not picked up.
			/// </summary>
			public NCC(string path, long id)
			{
				this.I = new Size();
				Size size = default(Size);
				WGC.I(ref size);
				this.I = size;
				this.CB = string.Empty;
				this.of = CJH.CB;
				this.og = MediaType.Z;
				this.oh = MediaCategoryType.AB;
				this.ob = id;
				this.oc = Path.GetFileNameWithoutExtension(path);
				this.BB = path;
				this.Z = Path.GetFileName(path);
				// The extension keeps its leading dot and is trimmed below, e.g. "clip.MP4" gives
				// ".MP4", then "MP4". With no extension the result is empty.
				string extension = Path.GetExtension(path);
				char[] trimChars = HFC.I(1);
				trimChars[0] = '.';
				this.AB = extension.TrimStart(trimChars);
				// FileInfo.Length throws FileNotFoundException when the path does not exist, so
				// the file must exist before construction. Both times are local time.
				FileInfo fileInfo = new FileInfo(path);
				this.oe = fileInfo.Length;
				this.oi = fileInfo.CreationTime;
				this.oj = fileInfo.LastWriteTime;
			}
		}

		private LCC owner;

		private DJH mediaInfo;

		private GAC dataSource;

		#region 构造函数
		/// <summary>
		/// The int id is widened to long when stored.
		/// </summary>
		public OCC(LCC owner, int id, string path)
		{
			this.owner = owner;
			this.AQ = new OCC.NCC(path, (long)id);
		}
		#endregion

		public MMK LB(DKK source, object userState)
		{
			throw new NotSupportedException();
		}

		public MMK WB(ZYJ source, BKK watermark, object userState)
		{
			throw new NotSupportedException();
		}

		public MMK YB(VYJ settings, Size size, BKK watermark, object userState)
		{
			throw new NotSupportedException();
		}

		public MMK XB(ZYJ source, BKK watermark, object userState)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The job reads from the current NC path, so a path set later is used here.
		/// </summary>
		public MMK EC(VYJ settings, BKK watermark, object userState)
		{
			RLK job = NYJ.I(new LYJ(this.NC), settings, watermark, userState);
			job.FB();
			return job;
		}

		/// <summary>
		/// Always opens read-only with FileShare.Read: other readers may share the file, writers
		/// are refused. The caller must dispose the stream.
		/// </summary>
		public Stream FC(PUK mode, FileOptions options)
		{
			return File.Open(this.NC, FileMode.Open, FileAccess.Read, FileShare.Read);
		}

		public Size SK
		{
			get
			{
				return this.AQ.I;
			}
		}

		public double RK
		{
			get
			{
				return this.AQ.od;
			}
		}

		public string DD
		{
			get
			{
				return this.AQ.CB;
			}
		}

		public string UK
		{
		get
		{
			return this.AQ.EB;
		}
		set
		{
			this.AQ.EB = value;
		}
		}

		public string VK
		{
		get
		{
			return this.AQ.DB;
		}
		set
		{
			this.AQ.DB = value;
		}
		}

		public string WK
		{
		get
		{
			return this.AQ.FB;
		}
		set
		{
			this.AQ.FB = value;
		}
		}

		public int XK
		{
		get
		{
			return this.AQ.ok;
		}
		set
		{
			this.AQ.ok = value;
		}
		}

		public string GC
		{
			get
			{
				return this.AQ.oc;
			}
			set
			{
				this.AQ.oc = value;
			}
		}

		public string JC
		{
			get
			{
				return this.AQ.Z;
			}
		}

		/// <summary>
		/// Setting this moves where FC and EC read. JC, LC, SC, PC and BD keep their values from
		/// construction.
		/// </summary>
		public string NC
		{
			get
			{
				return this.AQ.BB;
			}
			set
			{
				this.AQ.BB = value;
			}
		}

		public string LC
		{
			get
			{
				return this.AQ.AB;
			}
		}

		public long SC
		{
			get
			{
				return this.AQ.oe;
			}
		}

		public DateTime PC
		{
			get
			{
				return this.AQ.oi;
			}
		}

		public DateTime BD
		{
			get
			{
				return this.AQ.oj;
			}
		}

		public CJH CD
		{
			get
			{
				return this.AQ.of;
			}
		}

		public MediaType AD
		{
			get
			{
				return this.AQ.og;
			}
		}

		public DJH XC
		{
			get
			{
				return this.mediaInfo;
			}
		}

		public MediaCategoryType TK
		{
			get
			{
				return this.AQ.oh;
			}
		}

		public long WC
		{
			get
			{
				return this.AQ.ob;
			}
		}

		/// <summary>
		/// Returns the same id as WC, boxed as a long.
		/// </summary>
		object DNH.WC
		{
			get
			{
				return this.AQ.ob;
			}
		}

		/// <summary>
		/// GZ must be set before reading this.
		/// </summary>
		public FAC SourceInfo
		{
		get
		{
			return this.dataSource.GZ;
		}
		}

		/// <summary>
		/// 关联的数据源对象
		/// </summary>
		public GAC GZ
		{
			get
			{
				return this.dataSource;
			}
			internal set
			{
				this.dataSource = value;
			}
		}
	}
}
