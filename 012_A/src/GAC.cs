using System;
using System.IO;

namespace A
{
	/// <summary>
	/// An app package of a backup (FAC.KL): a file, with its manager GZ. It is copied out as it is.
	/// </summary>
	internal class GAC : XNH, WIH, XIH, DNH
	{
		private readonly FAC packages;
		private readonly string path;

		public GAC(FAC packages, string path)
		{
			this.packages = packages;
			this.path = path;
		}

		public FAC GZ
		{
			get { return this.packages; }
		}

		public string GC
		{
			get { return Path.GetFileNameWithoutExtension(this.path); }
		}

		public long SC
		{
			get { return File.Exists(this.path) ? new FileInfo(this.path).Length : 0; }
		}

		public ZALRELIN.Device.MediaType AD
		{
			get { return ZALRELIN.Device.MediaType.Other; }
		}

		public string JC
		{
			get { return Path.GetFileName(this.path); }
		}

		public string LC
		{
			get { return Path.GetExtension(this.path).TrimStart('.'); }
		}

		public string NC
		{
			get { return this.path; }
		}

		public string DD
		{
			get { return RUK.Z(this.LC); }
		}

		public CJH CD
		{
			get { return CJH.Internal; }
		}

		object DNH.WC
		{
			get { return this.path; }
		}

		public MMK EC(VYJ target, BKK callback, object state)
		{
			RLK operation = NYJ.I(new LYJ(this.path), target, callback, state);
			operation.FB();
			return operation;
		}
	}
}
