namespace A
{
	/// <summary>What a data set takes: IB its features, GB the file extensions, HB its file format.</summary>
	public interface IJH
	{
		JJH IB { get; }

		string[] GB { get; }

		OIH HB { get; }
	}
}
