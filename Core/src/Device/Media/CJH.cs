namespace A
{
	/// <summary>
	/// Where a file or volume is (FPH.BB, XIH.CD). Internal is 1: 001_A's system volume and 011_A's
	/// items on the phone's own memory are I, 012_A gives a file read off the phone (CJH)1. External
	/// is Z (011: elsewhere), AB (001: the media volume) and CB (012's record default, External in its
	/// other record). The names no other part pairs with these keep values of their own: 002_A's C,
	/// D and F (a file on its XO or YO volume, or on none), Sim, Normal, 011_A's Camera and Other,
	/// 009_A's Ground. Aliases of Internal: Phone (002's app backups), Storage (002's phone memory),
	/// InternalStorage (006's DataObjectStorage, where a file item is stored).
	/// </summary>
	public enum CJH
	{
		Other = 0,
		Internal = 1,
		External = 2,
		Camera = 3,
		Ground = 4,
		C = 5,
		D = 6,
		F = 7,
		Sim = 8,
		Normal = 9,

		I = Internal,
		Phone = Internal,
		Storage = Internal,
		InternalStorage = Internal,
		Z = External,
		AB = External,
		CB = External,
	}
}
