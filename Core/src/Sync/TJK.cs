namespace A
{
	/// <summary>A data set that saves its changes back to its device as a whole.</summary>
	public interface TJK
	{
		MMK LB(BKK callback, object state);
	}
}
