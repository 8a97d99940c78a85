namespace A
{
	/// <summary>Called for an item that a task worked on (its commit or its sync).</summary>
	public delegate void DKK(object sender, EKK e);
}
