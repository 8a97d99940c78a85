namespace A
{
	/// <summary>A tag value's number WC.</summary>
	public interface CNH
	{
		long WC { get; }
	}
}
