namespace A
{
	/// <summary>A media item's tags.</summary>
	public interface BJH
	{
	}
}
