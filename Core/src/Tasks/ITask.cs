namespace ZALRELIN.Device
{
	/// <summary>
	/// A task as a queue (006_A's ITaskQueue) runs it: Queue takes it in, so that its waiters wait
	/// from then on (false when it was started before); Execute runs it on the queue's thread;
	/// Cancel ends one that will not run as stopped. Every RLK is one.
	/// </summary>
	public interface ITask
	{
		bool Queue();

		void Execute();

		void Cancel();
	}
}
