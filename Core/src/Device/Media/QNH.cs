namespace A
{
	/// <summary>A phone's app files: PS lists their collections, PK counts their files.</summary>
	public interface QNH
	{
		UNH PS { get; }

		int PK { get; }
	}
}
