using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// A contact of a BlackBerry 10 address book (012_A's BYB; 008_A's contact manager NIC lists the
	/// same, as JJC), over its record as RecordContact reads it. A backup is not written to: a
	/// contact saves nothing.
	/// </summary>
	internal class XYB : RecordContact, FLH, XVD, ANH, YJK
	{
		public XYB(VKH owner)
			: this(owner, null)
		{
		}

		public XYB(VKH owner, ContactRecord record)
			: base(owner, record)
		{
		}

		public override MMK LB(DKK callback, object state)
		{
			return new GMK(false, callback, state);
		}
	}
}
