namespace A
{
	/// <summary>The work of a task: gets the task and the argument given to it, says whether it succeeded.</summary>
	public delegate bool DLK(RLK task, object argument);
}
