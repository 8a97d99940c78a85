namespace A
{
	/// <summary>What an album holds (012_A).</summary>
	public enum HNH
	{
		Mixed = 0,
		Pictures = 1,
		Audios = 2,
		Videos = 3,
		Documents = 4,
	}
}
