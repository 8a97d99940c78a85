namespace A
{
	/// <summary>A folder's path NC.</summary>
	public interface OJH
	{
		string NC { get; }
	}
}
