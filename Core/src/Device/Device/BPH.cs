namespace A
{
	/// <summary>A phone's file counters (YAL.XB; 011_A's YFK). The program reads none of them.</summary>
	public interface BPH
	{
	}
}
