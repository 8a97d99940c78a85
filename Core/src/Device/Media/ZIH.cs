namespace A
{
	/// <summary>A media item.</summary>
	public interface ZIH
	{
	}
}
