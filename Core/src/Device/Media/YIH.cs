namespace A
{
	/// <summary>
	/// A file item that takes content: its category TK; WB copies a file in from a source entry.
	/// WB is YIH's, not XIH's: every implementer of both has it, and 012_A's message attachment,
	/// which implements XIH alone, has not. 009_A's Notify.cs calls it Receive.
	/// </summary>
	public interface YIH
	{
		ZALRELIN.Device.MediaCategoryType TK { get; }

		MMK WB(ZYJ source, BKK callback, object state);
	}
}
