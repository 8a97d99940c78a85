namespace A
{
	/// <summary>A file's title GC, size SC and media type AD.</summary>
	public interface WIH
	{
		string GC { get; }

		long SC { get; }

		ZALRELIN.Device.MediaType AD { get; }
	}
}
