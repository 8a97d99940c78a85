namespace A
{
	/// <summary>Called once when a task has finished; the sender is the task.</summary>
	public delegate void BKK(object sender, CKK e);
}
