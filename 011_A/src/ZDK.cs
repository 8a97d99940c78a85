namespace A
{
	/// <summary>
	/// Where a session (CEK) reports how far a read has come, in percent: the task's LC.
	/// </summary>
	internal delegate void ZDK(int percent);
}
