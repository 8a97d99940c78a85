namespace A
{
	/// <summary>
	/// A service of a phone connection (001_A's IDeviceConnection.OpenService gives one, and BDG reads
	/// figures out of it through a static I). Here only 006_A's helper BVB names it, as a static slot.
	/// </summary>
	public class ILJ
	{
	}
}
