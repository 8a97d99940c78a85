namespace A
{
	/// <summary>A picture item (002_A's XAL, 011_A's IFK, 012_A's OCC, HBC); the program reads nothing of it.</summary>
	public interface AJH
	{
	}
}
