namespace ZALRELIN.Device
{
    /// <summary>
    /// A queue of tasks run one at a time in the order they were queued. SyncRoot is the lock its
    /// users share around what the tasks work on; Clear drops the tasks not yet run.
    /// </summary>
    internal interface ITaskQueue
    {
        object SyncRoot { get; }

        void Clear();

        void Enqueue(ITask task);
    }
}
