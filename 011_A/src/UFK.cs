/*
 * Holds one text or multimedia message, or a new outgoing one. Two constructors copy a message
 * read from the phone out of unmanaged records, map the record's status code onto XN or BO, and
 * copy the extra byte block into FZ. The two folder-bound constructors instead start an outgoing
 * message with a random id and the folder's id. GZ(callback, state) runs Pull as a task, which
 * resolves a target folder id, writes the message through EEK and moves XN from UserNotification
 * to Archive. Most properties keep their values in AQ; MMSData alone uses its own field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace A;

internal class UFK : VVD<UFK.TFK>, ROH, GEK, QOH, XVD, ANH, YJK
{
	private WFK folder;

	internal UFK(ZAK record, GBK details)
	{
		ReadAddresses(record.aq, (int)record.ap);
		MMSData = ByteArrayFactory.Create(record.AB);
		// Marshal.Copy needs the buffer from OHK.I to hold at least record.AB bytes, and copies
		// exactly that many from record.at.
		Marshal.Copy(record.at, MMSData, 0, record.AB);
		WN = NCK.nb(record.ar);
		// Codes not listed leave XN and BO at their defaults; 4 and 5 set only the BO flag, not
		// XN.
		switch (PAK.AB(record.Z))
		{
		case 2:
		case 9:
			XN = WOH.Archive;
			break;
		case 4:
			BO = false;
			break;
		case 5:
			BO = true;
			break;
		case 6:
			XN = WOH.DeliveryReport;
			break;
		case 7:
			XN = WOH.NotifyingRestrictedDeliveries;
			break;
		case 12:
			XN = WOH.UserNotification;
			break;
		}
		VN = SOH.Mms;
		CS = details.Z;
		EZ = details.AB;
		FZ = ByteArrayFactory.Create(details.BB);
		Marshal.Copy(details.bn, FZ, 0, details.BB);
	}

	public UFK(XAK record, GBK details)
	{
		ReadAddresses(record.am, (int)record.al);
		// The body is read only when record.AB is positive, PAK.I gives 1 and the pointer check
		// passes; otherwise UN stays unset.
		if (record.AB > 0 && PAK.I(record.Z) == 1 && PointerInequality.AreDifferent(record.ak, IntPtr.Zero))
		{
			// PtrToStringUni counts two-byte characters, so record.AB is halved: a value of 10
			// reads 5 characters.
			string body = Marshal.PtrToStringUni(record.ak, record.AB / 2);
			UN = body;
		}
		WN = NCK.nb(record.an);
		switch (PAK.AB(record.Z))
		{
		case 2:
			XN = WOH.Archive;
			break;
		case 4:
			BO = false;
			break;
		case 5:
			BO = true;
			break;
		case 6:
			XN = WOH.DeliveryReport;
			break;
		case 7:
			XN = WOH.NotifyingRestrictedDeliveries;
			break;
		case 9:
			XN = WOH.Archive;
			break;
		case 12:
			XN = WOH.UserNotification;
			break;
		}
		VN = SOH.Sms;
		CS = details.Z;
		EZ = details.AB;
		FZ = ByteArrayFactory.Create(details.BB);
		Marshal.Copy(details.bn, FZ, 0, details.BB);
	}

	internal UFK(WFK owner)
	{
		folder = owner;
		// Seeding a new Random from a fresh Guid's hash keeps ids distinct for instances made in
		// the same clock tick, which default time-based seeding would not.
		AQ.I = new Random(Guid.NewGuid().GetHashCode()).Next();
		// ZN later reports this folder id.
		AQ.la = owner.WC;
	}

	internal UFK(WFK owner, string recipients, string body, SOH messageType)
	{
		folder = owner;
		AQ.I = new Random(Guid.NewGuid().GetHashCode()).Next();
		AQ.Z = recipients;
		AQ.kw = body;
		AQ.kx = messageType;
		AQ.la = owner.WC;
	}

	/// <summary>
	/// Joins count address strings from consecutive RAK records and appends the MGK.I(4610)
	/// separator after each one, the last included; a count of 0 gives an empty string.
	/// </summary>
	private unsafe void ReadAddresses(IntPtr list, int count)
	{
		if (PointerInequality.AreDifferent(list, IntPtr.Zero))
		{
			StringBuilder stringBuilder = new StringBuilder();
			RAK* ptr = (RAK*)PointerToVoid.Convert(list);
			for (int i = 0; i < count; i++)
			{
				stringBuilder.Append(Marshal.PtrToStringAuto((*ptr).r));
				stringBuilder.Append(MGK.I(4610));
				ptr++;
			}
			SN = stringBuilder.ToString();
		}
		else
		{
			SN = string.Empty;
		}
	}

	/// <summary>
	/// Unlisted kinds fall through to EmailMessage, the same result as 1 and 4.
	/// </summary>
	internal static WOH GZ(int kind)
	{
		return kind switch
		{
			1 => WOH.EmailMessage, 
			4 => WOH.EmailMessage, 
			2 => WOH.NotifyingRestrictedDeliveries, 
			3 => WOH.Archive, 
			5 => WOH.DeliveryReport, 
			_ => WOH.EmailMessage, 
		};
	}

	/// <summary>
	/// Returns the started RLK so the caller can follow progress; Pull reads folder, which only the
	/// WFK-taking constructors set.
	/// </summary>
	internal MMK GZ(BKK callback, object state)
	{
		RLK rLK = new RLK(new DLK(Pull), null, callback, state);
		rLK.FB();
		return rLK;
	}

	/// <summary>
	/// Saves the message to the phone as GZ does; the item callback hears of it when it has ended.
	/// </summary>
	public MMK LB(DKK callback, object state)
	{
		RLK rLK = new RLK(new DLK(Pull), null, null, state);
		if (callback != null)
		{
			rLK.AF += (sender, e) => callback(this, new EKK(state, this, e.IB, 100, rLK.CB, FKK.I));
		}
		rLK.FB();
		return rLK;
	}

	private bool Pull(RLK task, object state)
	{
		task.LC(0);
		// XN reads UserNotification while the write runs and Archive once it has finished.
		XN = WOH.UserNotification;
		List<FEK> entries;
		using (CEK query = new CEK(folder.Owner.GZ.AC.ZD.GU, 4))
		{
			query.DB(0, 20);
			entries = query.Folders;
		}
		using (List<FEK>.Enumerator enumerator = entries.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				FEK current = enumerator.Current;
				// The first entry whose Name matches MGK.I(4613) supplies CS; with no match CS
				// keeps its earlier value.
				if (StringEquality.AreEqual(current.Name, MGK.I(4613)))
				{
					CS = current.Id;
					break;
				}
			}
		}
		task.LC(20);
		using (EEK writer = new EEK(folder.Owner, VN))
		{
			// The writer is disposed right after BB, before YQ runs.
			writer.BB(this);
		}
		YQ();
		task.LC(100);
		XN = WOH.Archive;
		return true;
	}

	public UOH GT => null;

	internal byte[] MMSData
	{
		get
		{
			return this.mmsData;
		}
		set
		{
			this.mmsData = value;
		}
	}

	public string UN
	{
		get
		{
			return AQ.kw;
		}
		set
		{
			AQ.kw = value;
		}
	}

	public string YN
	{
		get
		{
			return AQ.AB;
		}
		set
		{
			AQ.AB = value;
		}
	}

	/// <summary>
	/// WC and EZ share the same storage, so setting EZ, as the record constructors do, replaces the
	/// random id.
	/// </summary>
	public int WC => AQ.I;

	public bool AO
	{
		get
		{
			return AQ.lb;
		}
		set
		{
			AQ.lb = value;
		}
	}

	public string SN
	{
		get
		{
			return AQ.Z;
		}
		set
		{
			AQ.Z = value;
		}
	}

	public bool BO
	{
		get
		{
			return AQ.lc;
		}
		set
		{
			AQ.lc = value;
		}
	}

	public WOH XN
	{
		get
		{
			return AQ.kz;
		}
		set
		{
			AQ.kz = value;
		}
	}

	public SOH VN
	{
		get
		{
			return AQ.kx;
		}
		set
		{
			AQ.kx = value;
		}
	}

	public int ZN => AQ.la;

	public DateTime WN
	{
		get
		{
			return AQ.ky;
		}
		set
		{
			AQ.ky = value;
		}
	}

	public int EZ
	{
		get
		{
			return AQ.I;
		}
		set
		{
			AQ.I = value;
		}
	}

	public int CS
	{
		get
		{
			return AQ.ld;
		}
		set
		{
			AQ.ld = value;
		}
	}

	public byte[] FZ
	{
		get
		{
			return AQ.le;
		}
		set
		{
			AQ.le = value;
		}
	}

	public string TN
	{
		// Always returns empty, and assignments are discarded.
		get
		{
			return string.Empty;
		}
		set
		{
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] mmsData;

	public class TFK : WVD
	{
		public int I;

		public string kw;

		public string Z;

		public SOH kx;

		public DateTime ky;

		public WOH kz;

		public string AB;

		public int la;

		public bool lb;

		public bool lc;

		public int ld;

		public byte[] le;
	}
}
