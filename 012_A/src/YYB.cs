using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// A contact group of a BlackBerry 10 address book (012_A's CYB; 008_A's NIC lists the same),
	/// over its record: number WC, name GE, its account's type IF and name JF. A backup is not
	/// written to: a group saves nothing.
	/// </summary>
	internal class YYB : VVD<ContactGroupRecord>, QLH, XVD, ANH, YJK
	{
		private readonly VKH owner;

		public YYB(VKH owner)
		{
			this.owner = owner;
		}

		public YYB(VKH owner, string name)
		{
			this.owner = owner;
			this.AQ.Name = name;
		}

		public YYB(VKH owner, ContactGroupRecord record)
			: base(record)
		{
			this.owner = owner;
		}

		public VKH Owner
		{
			get { return this.owner; }
		}

		public MMK LB(DKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		public int WC
		{
			get { return this.AQ.Id; }
		}

		public string GE
		{
			get { return this.AQ.Name; }
			set { this.AQ.Name = value; }
		}

		public string IF
		{
			get { return this.AQ.AccountType; }
			set { this.AQ.AccountType = value; }
		}

		public string JF
		{
			get { return this.AQ.AccountName; }
			set { this.AQ.AccountName = value; }
		}
	}
}
