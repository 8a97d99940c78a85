using System;

namespace A
{
	/// <summary>
	/// The saves a data set offers (UJK.OB). 009_A's masks fix three bits: 1 saves the whole set
	/// (TJK/WJK.LB; SaveLibrary), 2 saves item by item (YJK.LB; SavePlaylist), 4 saves in batches
	/// (XJK; Transaction). 002's B and C follow its twins in 006_A (Update; Update | Delete). The
	/// names of sets whose LB gives null or throws are 0: F, NA, None, CommonAppStorage, Node,
	/// Priority. 011_A's contacts (Get | View) are saved one by one in the batches of their device,
	/// the one XJK of the phone plug-ins: Get is 2, View 4. 008_A's threads (Default) are saved whole.
	/// The other names have no evidence of their value yet, so each has a bit of its own, which 009_A
	/// does not test.
	/// </summary>
	[Flags]
	public enum VJK
	{
		None = 0,
		SaveLibrary = 1,
		SavePlaylist = 2,
		Transaction = 4,
		AB = 8,
		Archive = 16,
		Collection = 32,
		GB = 128,
		LegacyMd = 512,
		Music = 1024,
		zC = 4096,

		B = SaveLibrary,
		C = SaveLibrary | SavePlaylist,
		Get = SavePlaylist,
		View = Transaction,
		Default = SaveLibrary,
		F = None,
		NA = None,
		CommonAppStorage = None,
		Node = None,
		Priority = None,
	}
}
