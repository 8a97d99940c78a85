/*
 * Counts the device's messages and files by kind. Sync reads three counts from CEK queries and
 * zeroes the to, kl and uo counts. It then walks the storage from the root through KB(string),
 * which recursively adds each file to at most one of those three counters, by count and size. The
 * other counters are only created here.
 */
using System;
using System.Diagnostics;

namespace A;

internal class YFK : BPH, QJK
{
	private RJK syncState;

	private int syncVersion;

	internal YFK(JEK I)
	{
		device = I;
		storage = UEKCast.From(I.MC);
		poCounter = new ZFK();
		qoCounter = new ZFK();
		roCounter = new ZFK();
		toCounter = new ZFK();
		uoCounter = new ZFK();
		klCounter = new ZFK();
		soCounter = new ZFK();
		qdCounter = new ZFK();
		voCounter = new ZFK();
		oiCounter = new ZFK();
		siCounter = new ZFK();
		JB = new ZFK();
	}

	public MMK KB(BKK I, object Z)
	{
		syncState = RJK.Started;
		RLK rLK = new RLK(new DLK(Sync), null, I, Z);
		rLK.FB();
		return rLK;
	}

	private bool Sync(RLK task, object state)
	{
		try
		{
			string root = device.AC.ZD.GU;
			using (CEK cEK = new CEK(root, 1))
			{
				poCounter.Z = cEK.nh();
			}
			int num = 0;
			using (CEK cEK2 = new CEK(root, 4))
			{
				num += cEK2.nh();
			}
			qoCounter.Z = num;
			using (CEK cEK3 = new CEK(root, 5))
			{
				roCounter.Z = cEK3.nh();
			}
			toCounter = new ZFK();
			klCounter = new ZFK();
			uoCounter = new ZFK();
			// KB(string) catches and traces its own exceptions and marks the state Failed, so a
			// failed walk ends the pass here.
			KB(MGK.I(4224));
			if (syncState == RJK.Failed)
			{
				return false;
			}
			syncState = RJK.Completed;
			// SyncVersion rises only after a pass that reached this point.
			syncVersion++;
		}
		catch
		{
			syncState = RJK.Failed;
		}
		return syncState == RJK.Completed;
	}

	public void KB(string I)
	{
		IntPtr intPtr = storage.VB();
		try
		{
			if (PointerInequality.AreDifferent(intPtr, IntPtr.Zero))
			{
				CountFiles(I, intPtr);
				syncState = RJK.Completed;
			}
		}
		catch (Exception ex)
		{
			Trace.WriteLine(ex.Message);
			Trace.WriteLine(ex.StackTrace);
			syncState = RJK.Failed;
		}
		finally
		{
			// The handle from VB() is passed back to VB on every path, including when the pointer
			// check fails.
			storage.VB(intPtr);
		}
	}

	internal void CountFiles(string path, IntPtr handle)
	{
		JMH[] array = storage.RB(path, handle);
		foreach (JMH directory in array)
		{
			JMH[] array2 = storage.QB(directory.Z, handle);
			JMH[] array3 = array2;
			foreach (JMH entry in array3)
			{
				// Only entries with bit 1 of BB set are counted, and the tests run in order, so a
				// file passing both CFK and DGK counts only in toCounter.
				if (((int)entry.BB & 1) == 1)
				{
					if (CFK.GZ(entry.I))
					{
						toCounter.DB();
						toCounter.DB(entry.AB);
					}
					else if (XEK.GZ(entry.I))
					{
						klCounter.DB();
						klCounter.DB(entry.AB);
					}
					else if (DGK.IsSupported(entry.I))
					{
						uoCounter.DB();
						uoCounter.DB(entry.AB);
					}
				}
			}
			// Each subdirectory is descended into after its own files are counted.
			CountFiles(directory.Z, handle);
		}
	}

	public CPH SO => soCounter;

	public CPH PO => poCounter;

	public CPH UO => uoCounter;

	public CPH KL => klCounter;

	public CPH TO => toCounter;

	public CPH QO => qoCounter;

	public CPH RO => roCounter;

	public CPH VO => voCounter;

	public CPH QD => qdCounter;

	public CPH SI => siCounter;

	public CPH OI => oiCounter;

	public CPH WO => JB;

	public RJK SyncState => syncState;

	public int SyncVersion => syncVersion;

	public SJK PB => SJK.Async;

	private JEK device;

	private UEK storage;

	private ZFK poCounter;

	private ZFK qoCounter;

	private ZFK roCounter;

	private ZFK toCounter;

	private ZFK klCounter;

	private ZFK uoCounter;

	private ZFK soCounter;

	private ZFK voCounter;

	private ZFK qdCounter;

	private ZFK oiCounter;

	private ZFK siCounter;

	public ZFK JB;
}
