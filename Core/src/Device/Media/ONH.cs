namespace A
{
	/// <summary>What an entry of a media library is (002_A's WZK.NH: a playlist's items).</summary>
	public enum ONH
	{
		None = 0,
		PlaylistItem = 1,
	}
}
