namespace A
{
	/// <summary>An item of an album (JNH): CS the id of its folder, OJ the id of its media item.</summary>
	public interface KNH
	{
		object CS { get; }

		object OJ { get; }
	}
}
