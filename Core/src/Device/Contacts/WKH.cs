namespace A
{
	/// <summary>A contact group as an item of its list (002_A's ContactGroup, 011_A's VDK); no file shows a member of it.</summary>
	public interface WKH
	{
	}
}
