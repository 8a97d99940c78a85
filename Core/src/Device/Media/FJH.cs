namespace A
{
	/// <summary>A media library's playlists: SI.</summary>
	public interface FJH
	{
		LNH SI { get; }
	}
}
