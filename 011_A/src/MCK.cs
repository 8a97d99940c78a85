namespace A
{
	/// <summary>
	/// The arguments of 011_A's DeviceEventHandler, which nothing raises; no file shows a member
	/// of it.
	/// </summary>
	internal class MCK : System.EventArgs
	{
	}
}
