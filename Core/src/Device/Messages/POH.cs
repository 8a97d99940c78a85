namespace A
{
	/// <summary>What a message store supports (JOH.IB). 008_A's store gives (POH)50. Aliases: Smses (012) = Default (011).</summary>
	public enum POH
	{
		Default = 0,

		Smses = Default,
	}
}
