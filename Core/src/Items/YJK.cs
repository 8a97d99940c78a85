namespace A
{
	/// <summary>A data item that saves itself to its device; the callback hears of the item.</summary>
	public interface YJK
	{
		MMK LB(DKK callback, object state);
	}
}
