namespace A
{
	/// <summary>An entry of a call history by its number on the phone (002_A's TXK), WC.</summary>
	public interface BNH
	{
		int WC { get; }
	}
}
