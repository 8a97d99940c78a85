namespace A
{
	/// <summary>A media library's tag lists (001_A: its three distinct tag values, e.g. artists, albums, genres): UI, VI, WI.</summary>
	public interface EJH
	{
		YNH UI { get; }

		YNH VI { get; }

		YNH WI { get; }
	}
}
