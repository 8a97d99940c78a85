namespace A
{
	/// <summary>
	/// How a connection reaches its phone (RYD.GD). 009_A's JTI treats (YYD)6 apart. Aliases: G (009
	/// ETI: groups found by name) = Backup (012) = YJ (002, its offline device) = 6.
	/// </summary>
	public enum YYD
	{
		None = 0,
		Paired = 1,
		Trusted = 2,
		Shuffle = 3,
		Backup = 6,

		G = Backup,
		YJ = Backup,
	}
}
