namespace A
{
	/// <summary>The state of a stage row in the wipe view (UQK.GD).</summary>
	public enum LRK
	{
		Processing = 0,
		Completed = 1,
		Failed = 2,
	}
}
