namespace ZALRELIN.Device
{
	/// <summary>
	/// The work of a task made by RLK.Create (006_A's ActionTask.Create), with the typed argument(s)
	/// given there; it says whether it succeeded. One name, two arities.
	/// </summary>
	public delegate bool TaskHandler<T1>(A.RLK task, T1 argument);

	public delegate bool TaskHandler<T1, T2>(A.RLK task, T1 first, T2 second);
}
