namespace A
{
	/// <summary>
	/// A phone's messages: TM counts them, ET lists the threads, FT the messages. (The plug-ins also
	/// send messages, clear them and tell of changes, with KOH and POH; the program asks for none.)
	/// </summary>
	public interface JOH
	{
		int TM { get; }

		NOH ET { get; }

		MOH FT { get; }
	}
}
