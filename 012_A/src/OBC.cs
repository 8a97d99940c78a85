using System;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// A message thread of a backup's message store (IBC): its record, its owner GZ and its messages
	/// IT (a KBC of LBC).
	/// </summary>
	internal class OBC : VVD<MsgThreadRecord>, OOH, XVD, ANH, YJK
	{
		private readonly IBC owner;
		private readonly KBC messages;

		public OBC(IBC owner, MsgThreadRecord record)
			: base(record)
		{
			this.owner = owner;
			this.messages = new KBC(this);
		}

		public override void YQ()
		{
			base.YQ();
			this.messages.AcceptChanges();
		}

		/// <summary>A backup is not written to, so a thread saves nothing.</summary>
		public MMK LB(DKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		public IBC GZ
		{
			get { return this.owner; }
		}

		public int WC
		{
			get { return this.AQ.Id; }
		}

		public int DO
		{
			get { return this.AQ.MessageCount; }
		}

		public int EO
		{
			get { return this.AQ.UnReadCount; }
		}

		public string FO
		{
			get { return this.AQ.Snippet; }
		}

		public DateTime WN
		{
			get { return this.AQ.Time; }
		}

		public bool GO
		{
			get { return this.AQ.AllRead; }
		}

		public string[] HO
		{
			get { return this.AQ.Numbers; }
		}

		public string IC
		{
			get { return this.AQ.DisplayName; }
		}

		public KBC IT
		{
			get { return this.messages; }
		}

		MOH OOH.IT
		{
			get { return this.messages; }
		}
	}
}
