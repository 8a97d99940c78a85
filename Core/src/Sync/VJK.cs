using System;

namespace A
{
	/// <summary>
	/// The saves a data set offers (UJK.OB). 009_A's masks fix three bits: 1 saves the whole set
	/// (TJK/WJK.LB; SaveLibrary), 2 saves item by item (YJK.LB; SavePlaylist), 4 saves in batches
	/// (XJK; Transaction). 002's B and C follow its twins in 006_A (Update; Update | Delete). The
	/// names of sets whose LB gives null or throws are 0: F, NA, None, CommonAppStorage, Node,
	/// Priority. The other names have no evidence of their value yet, so each has a bit of its own,
	/// which 009_A does not test.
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
		Default = 64,
		GB = 128,
		Get = 256,
		LegacyMd = 512,
		Music = 1024,
		View = 2048,
		zC = 4096,

		B = SaveLibrary,
		C = SaveLibrary | SavePlaylist,
		F = None,
		NA = None,
		CommonAppStorage = None,
		Node = None,
		Priority = None,
	}
}
