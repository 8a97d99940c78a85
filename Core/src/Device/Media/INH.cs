namespace A
{
	/// <summary>What 002_A's AAL and 011_A's CFK give as WL; the program reads nothing of it.</summary>
	public interface INH
	{
	}
}
