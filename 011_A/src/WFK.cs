/*
 * A message folder on the device, keyed by an integer id, with one or more names, a date and its
 * own message list. PM creates a message in this folder's list and starts it, and addresses are
 * loaded lazily the first time they are read.
 */
using System;

namespace A;

internal partial class WFK : VVD<WFK.VFK>, OOH, XVD, ANH, YJK
{
	internal WFK(XFK owner, int id, string[] names, DateTime date)
	{
		this.owner = owner;
		messages = new SFK(this);
		AQ.I = id;
		AQ.lk = names;
		AQ.li = date;
	}

	internal WFK(XFK owner, int id, string name)
		: this(owner, id, name, used: false)
	{
	}

	internal WFK(XFK owner, int id, string name, bool used)
	{
		this.owner = owner;
		this.used = used;
		messages = new SFK(this);
		AQ.I = id;
		// The single-name constructor stores a one-element array, so SN returns that name.
		string[] names = StringArrayFactory.Create(1);
		names[0] = name;
		AQ.lk = names;
	}

	public ROH PM(string recipients, string body, SOH messageType, BKK callback, out MMK operation)
	{
		// A null or empty recipients or body yields null for both the message and the operation,
		// and nothing is queued.
		if (!string.IsNullOrEmpty(recipients) && !string.IsNullOrEmpty(body))
		{
			UFK uFK = IT.JB(messageType, recipients, body);
			operation = uFK.GZ(callback, SyncLock.Root);
			return uFK;
		}
		operation = null;
		return null;
	}

	public MMK LB(DKK I, object Z)
	{
		return null;
	}

	public MMK KB(BKK I, object Z)
	{
		return null;
	}

	public bool GZ => used;

	internal XFK Owner => this.owner;

	public bool GO => AQ.lj;

	public string IC
	{
		get
		{
			// LoadAddresses runs whenever the cached list is null or empty, so a folder with no
			// addresses retries on every read.
			if (AQ.ll == null || VOHArrayLength.Of(AQ.ll) == 0)
			{
				LoadAddresses();
			}
			if (AQ.ll != null && VOHArrayLength.Of(AQ.ll) > 0)
			{
				return AQ.ll[0].Z;
			}
			return string.Empty;
		}
	}

	public VOH[] IO
	{
		get
		{
			if (AQ.ll == null || VOHArrayLength.Of(AQ.ll) == 0)
			{
				LoadAddresses();
			}
			return AQ.ll;
		}
	}

	public int WC
	{
		get
		{
			return AQ.I;
		}
		internal set
		{
			AQ.I = value;
		}
	}

	MOH OOH.IT => messages;

	public SFK IT => messages;

	public int EO => AQ.AB;

	public int DO => AQ.Z;

	public string[] HO => AQ.lk;

	public string SN
	{
		get
		{
			if (StringArrayLength.Of(AQ.lk) > 0)
			{
				return AQ.lk[0];
			}
			return string.Empty;
		}
	}

	public string FO
	{
		get
		{
			return AQ.lh;
		}
		internal set
		{
			AQ.lh = value;
		}
	}

	public DateTime WN
	{
		get
		{
			return AQ.li;
		}
		internal set
		{
			AQ.li = value;
		}
	}

	private XFK owner;

	private bool used;

	private SFK messages;

	public class VFK : WVD
	{
		public int I;

		public int Z;

		public int AB;

		public string lh;

		public DateTime li;

		public bool lj;

		public string[] lk = new string[10];

		public VOH[] ll;
	}
}
