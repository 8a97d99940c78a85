namespace A
{
	/// <summary>A message-folder set (002_A's AAL, 011_A's CFK); the program reads nothing of it.</summary>
	public interface GJH
	{
	}
}
