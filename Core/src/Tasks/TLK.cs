namespace A
{
	/// <summary>
	/// What a task's work sees of its own task: whether a stop was asked (QB), the progress (QC),
	/// the name (CB), progress reports (LC) and finishing early with a result (UF). 006_A calls it
	/// ITaskState, with QB as Suspending and LC as NotifyProgress.
	/// </summary>
	public interface TLK
	{
		bool QB { get; }

		int QC { get; }

		string CB { get; }

		void LC(int percent);

		CKK UF(bool succeeded);

		bool Suspending { get; }

		void NotifyProgress(int percent);
	}
}
