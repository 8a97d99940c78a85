namespace A
{
	/// <summary>A media library's items by category (001_A's LBG): PI.</summary>
	public interface HJH
	{
		LJH PI { get; }
	}
}
