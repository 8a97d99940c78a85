using System;

namespace A
{
	/// <summary>
	/// A folder or file found on the phone (UEK.RB, UEK.QB): its name I, path Z, size AB, attributes
	/// BB (bit 1: readable), time DB, and EB whether it is a folder.
	/// </summary>
	internal class JMH
	{
		internal JMH(XBK entry, bool folder)
		{
			this.I = entry.I;
			this.Z = entry.Z;
			this.AB = entry.BB;
			this.BB = (uint)entry.CB;
			this.DB = NCK.nb(entry.DB);
			this.EB = folder;
		}

		public string I { get; }

		public string Z { get; }

		public long AB { get; }

		public uint BB { get; }

		public DateTime DB { get; }

		public bool EB { get; }
	}
}
