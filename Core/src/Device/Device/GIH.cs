namespace A
{
	/// <summary>
	/// A phone's wireless sync (YAL.WB, 012_A's WirelessSync; both give none): HC the id of the app
	/// that runs it, which 009_A's ATI leaves on the phone.
	/// </summary>
	public interface GIH
	{
		string HC { get; }
	}
}
