namespace A
{
	/// <summary>The saves a data set offers (read by 009_A as VJK bits).</summary>
	public interface UJK
	{
		VJK OB { get; }
	}
}
