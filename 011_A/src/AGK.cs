/*
 * Reads the size and root path of each storage volume. Sync opens a storage handle for the device
 * and asks HCK for three sizes per named volume. ScanRoot then enumerates the root and stores a
 * path on whichever volume's name matches an item. The third volume, whose name is empty, gets
 * neither sizes nor a path here.
 */
using System;
using System.Runtime.InteropServices;

namespace A;

internal class AGK : EPH, QJK
{
	public AGK(JEK I)
	{
		device = I;
		syncVersion = 0;
		primaryVolume = new BGK(CJH.Internal, MGK.I(4638), GPH.BYTE);
		secondaryVolume = new BGK(CJH.External, MGK.I(4645), GPH.BYTE);
		spareVolume = new BGK(CJH.External, string.Empty, GPH.BYTE);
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
		UEK storage = UEKCast.From(device.MC);
		IntPtr intPtr = storage.VB();
		try
		{
			HCK.AB(intPtr);
			long first = 0L;
			long second = 0L;
			long third = 0L;
			if (HCK.I(intPtr, primaryVolume.FB, out first, out second, out third) >= 0)
			{
				// The first two out values swap places: the second becomes BGK.I and the first
				// becomes Z; a negative HCK result leaves the volume's previous sizes.
				primaryVolume.SetSizes(second, first, third, GPH.BYTE);
			}
			if (HCK.I(intPtr, secondaryVolume.FB, out first, out second, out third) >= 0)
			{
				secondaryVolume.SetSizes(second, first, third, GPH.BYTE);
			}
			ScanRoot(intPtr, MGK.I(4224));
			syncVersion++;
			syncState = RJK.Completed;
		}
		catch
		{
			// Any exception marks the sync Failed, and the finally block still passes the handle
			// back to VB.
			syncState = RJK.Failed;
		}
		finally
		{
			storage.VB(intPtr);
		}
		return syncState == RJK.Completed;
	}

	private void ScanRoot(IntPtr handle, string root)
	{
		IntPtr ppItem = IntPtr.Zero;
		// A negative result ends the scan early and leaves the root paths unchanged.
		int result = HCK.I(handle, 128, ref ppItem, root);
		if (result < 0)
		{
			return;
		}
		XBK folder;
		ACK details = default(ACK);
		IntPtr folderBuffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(Type.GetTypeFromHandle(XBKTypeHandle.Get())));
		try
		{
			while ((result = HCK.Z(ppItem, folderBuffer)) >= 0)
			{
				folder = (XBK)Marshal.PtrToStructure(folderBuffer, Type.GetTypeFromHandle(XBKTypeHandle.Get()));
				// The MGK.I(4106) separator is inserted only when root differs from MGK.I(4224).
				string text = ThreeStringConcat.Join(root, (!StringEquality.AreEqual(root, MGK.I(4224))) ? MGK.I(4106) : string.Empty, folder.I);
				WIK.I(ref details);
				details.I = Marshal.SizeOf(Type.GetTypeFromHandle(UIK.I()));
				IntPtr detailsBuffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(Type.GetTypeFromHandle(UIK.I())));
				Marshal.StructureToPtr(details, detailsBuffer, fDeleteOld: false);
				result = HCK.I(handle, 2, null, text, detailsBuffer, XIK.I);
				// Names match ignoring case; an item that matches neither volume is still queried
				// but stored nowhere.
				if (string.Equals(folder.AB, primaryVolume.FB, StringComparison.CurrentCultureIgnoreCase))
				{
					primaryVolume.CB = ThreeStringConcat.Join(root, folder.I, MGK.I(4106));
				}
				else if (string.Equals(folder.AB, secondaryVolume.FB, StringComparison.CurrentCultureIgnoreCase))
				{
					secondaryVolume.CB = ThreeStringConcat.Join(root, folder.I, MGK.I(4106));
				}
				if (result == 0)
				{
					details = (ACK)Marshal.PtrToStructure(detailsBuffer, Type.GetTypeFromHandle(UIK.I()));
					HCK.HB(detailsBuffer);
				}
				Marshal.FreeCoTaskMem(detailsBuffer);
				HCK.GB(folderBuffer);
			}
		}
		finally
		{
			// The item buffer is freed and the enumeration closed with BB(ppItem) even if a call
			// throws.
			Marshal.FreeCoTaskMem(folderBuffer);
			result = HCK.BB(ppItem);
		}
	}

	public RJK SyncState => syncState;

	public int SyncVersion => syncVersion;

	public SJK PB => SJK.Async;

	public FPH VC => primaryVolume;

	public FPH XO => secondaryVolume;

	public FPH YO => spareVolume;

	/// <summary>
	/// Handlers are ignored, so ZO never fires.
	/// </summary>
	public event EventHandler ZO
	{
		add
		{
		}
		remove
		{
		}
	}

	private JEK device;

	private BGK secondaryVolume;

	private BGK primaryVolume;

	private BGK spareVolume;

	private RJK syncState;

	private int syncVersion;
}
