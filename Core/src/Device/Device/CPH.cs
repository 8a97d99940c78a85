namespace A
{
	/// <summary>One file counter of BPH (011_A's ZFK).</summary>
	public interface CPH
	{
	}
}
