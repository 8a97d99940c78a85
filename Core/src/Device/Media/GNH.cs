namespace A
{
	/// <summary>An album of 012_A: its id IR, KR, its items IT.</summary>
	public interface GNH
	{
		object IR { get; }

		object KR { get; set; }

		JNH IT { get; }
	}
}
