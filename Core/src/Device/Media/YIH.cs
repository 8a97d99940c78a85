namespace A
{
	/// <summary>A file item that takes content: its category TK; WB copies a file in from a source entry, XB its thumbnail.</summary>
	public interface YIH
	{
		ZALRELIN.Device.MediaCategoryType TK { get; }

		MMK WB(ZYJ source, BKK callback, object state);

		MMK XB(ZYJ source, BKK callback, object state);
	}
}
