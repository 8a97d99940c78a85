using System;

using System.Diagnostics;

using ZALRELIN.Device;

namespace A
{
	internal class ZZK : VVD<ZZK.YZK>, NNH, DNH, XVD, YJK
	{
		private ZIH owner;

		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private bool _checked;

		/// <summary>
		/// The stamp comes from Random.Next(), so it is in 0..int.MaxValue-1. The seed comes from a
		/// new GUID hash, so entries made in quick succession do not share a seed.
		/// </summary>
		public ZZK(string name)
		{
			AQ.Key = name;

            AQ.TimeStamp = new Random( Guid.NewGuid().GetHashCode() ).Next();
		}

		public object OJ
		{
			get {
				return AQ.Key;
			}
		}

		public int PJ
		{
			get
			{
				return AQ.Id;
			}
			set
			{
				AQ.Id = value;
			}
		}

		public bool Checked {
			get {
				return _checked;
			}
			set {
				_checked = value;
			}
		}

		object DNH.WC
		{
			get {
				return AQ.TimeStamp;
			}
		}

		public int WC {
			get {
				return AQ.TimeStamp;
			}
			set {
				AQ.TimeStamp = value;
			}
		}

		public ZIH QJ
		{
			get {
				return owner;
			}
			set
			{
				owner = value;
			}
		}

        public MMK LB(DKK state, object data)
        {
            throw new NotSupportedException();
        }

        public class YZK : WVD
	    {
		    public int TimeStamp;

		    public int Id;

		    public string Key;

		    public YZK()
		    {
		    }
	    }
    }
}
