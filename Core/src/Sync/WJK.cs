namespace A
{
	/// <summary>As TJK, with a callback for each item saved.</summary>
	public interface WJK
	{
		MMK LB(BKK callback, DKK itemCallback, object state);
	}
}
