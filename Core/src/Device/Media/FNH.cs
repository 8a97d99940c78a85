namespace A
{
	/// <summary>A folder of photos or an album (011_A's FFK, 012_A's EBC, XAC); the program reads nothing of it.</summary>
	public interface FNH
	{
	}
}
