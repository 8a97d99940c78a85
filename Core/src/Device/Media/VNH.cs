namespace A
{
	/// <summary>A phone's media library: KL lists its items.</summary>
	public interface VNH
	{
		WNH KL { get; }
	}
}
