namespace A
{
	/// <summary>A data item's number (contacts, groups, message threads).</summary>
	public interface ANH
	{
		int WC { get; }
	}
}
