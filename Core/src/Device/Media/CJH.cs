namespace A
{
	/// <summary>
	/// Where a file or volume is (the storage kind of FPH.BB and XIH.CD). (CJH)1 is a new record's
	/// medium (012). Aliases: I (001, 011) = Internal = Phone = Normal = Storage = 1; Z (011), AB
	/// (001) = External = Sim = 2; C, D, F (002) are its three path cases; Ground is 009_A's
	/// (Notify.cs: a file kept on the computer).
	/// </summary>
	public enum CJH
	{
		Other = 0,
		Internal = 1,
		External = 2,
		Camera = 3,
		Ground = 4,

		I = Internal,
		Phone = Internal,
		Normal = Internal,
		Storage = Internal,
		CB = Internal,
		Z = External,
		AB = External,
		Sim = External,
		C = Internal,
		D = External,
		F = Other,
	}
}
