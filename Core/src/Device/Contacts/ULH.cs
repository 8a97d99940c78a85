namespace A
{
	/// <summary>What every contact field has: its label's key GE.</summary>
	public interface ULH
	{
		string GE { get; set; }
	}
}
