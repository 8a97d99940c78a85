namespace A
{
	/// <summary>A folder's title and category.</summary>
	public interface NJH
	{
		string Title { get; }

		QJH Category { get; }
	}
}
