namespace A
{
	/// <summary>An entry of a playlist: OJ the id of its media item.</summary>
	public interface NNH
	{
		object OJ { get; }
	}
}
