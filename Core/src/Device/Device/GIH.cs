namespace A
{
	/// <summary>A phone's wireless sync (YAL.WB, 012_A's WirelessSync). The program reads nothing of it.</summary>
	public interface GIH
	{
	}
}
