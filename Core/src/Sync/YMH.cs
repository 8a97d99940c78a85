namespace A
{
	/// <summary>
	/// Requests on a data set: AB resets it, BB loads it as the ZMH asks (at once, when needed, or
	/// anew through AB), CB cleans it.
	/// </summary>
	public interface YMH
	{
		MMK AB(BKK callback, object state);

		MMK BB(ZMH request, BKK callback, object state);

		MMK CB(ZMH request, BKK callback, object state);
	}
}
