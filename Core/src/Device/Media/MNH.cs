namespace A
{
	/// <summary>A playlist: its entries IT.</summary>
	public interface MNH
	{
		PNH IT { get; }
	}
}
