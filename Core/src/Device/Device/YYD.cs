namespace A
{
	/// <summary>
	/// How a connection reaches its phone (RYD.GD): 009_A logs Paired and Trusted connections, treats
	/// a Shuffle target apart, and finds groups by name on a G target. Backup (012) and YJ (002) are
	/// the two backup files that stand for a phone: one value. 009_A's JTI also treats (YYD)6 apart, a
	/// kind no file names.
	/// </summary>
	public enum YYD
	{
		None = 0,
		Paired = 1,
		Trusted = 2,
		Shuffle = 3,
		G = 4,
		Backup = 5,

		YJ = Backup,
	}
}
