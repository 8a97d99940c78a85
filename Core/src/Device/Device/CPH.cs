namespace A
{
	/// <summary>A counter (011_A's ZFK; APH.GN): its size I, count Z, CB whether it is to be counted anew.</summary>
	public interface CPH
	{
		long I { get; }

		int Z { get; }

		bool CB { get; }
	}
}
