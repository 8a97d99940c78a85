namespace A
{
	/// <summary>A phone's app files: PS lists their collections.</summary>
	public interface QNH
	{
		UNH PS { get; }
	}
}
