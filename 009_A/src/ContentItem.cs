namespace A
{
	/// <summary>
	/// The contacts row of a phone's contents (HSI.I): its state FB, and the number of contacts
	/// the Android package manager (JRI) counted, Count.
	/// </summary>
	public class ContentItem
	{
		public NRI FB { get; set; }

		public int Count { get; set; }
	}
}
