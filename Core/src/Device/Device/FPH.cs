namespace A
{
	/// <summary>One storage volume: total I, used Z, its path CB.</summary>
	public interface FPH
	{
		long I { get; }

		long Z { get; }

		string CB { get; }
	}
}
