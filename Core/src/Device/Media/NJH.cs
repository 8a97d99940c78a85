namespace A
{
	/// <summary>A folder's title and category.</summary>
	public interface NJH
	{
		string Title { get; set; }

		QJH Category { get; }
	}
}
