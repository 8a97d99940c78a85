namespace A
{
	/// <summary>A data set whose load takes a number (priority, limit or depth) and a filter.</summary>
	public interface VMH
	{
		MMK KB(int number, WMH filter, BKK callback, object state);
	}
}
