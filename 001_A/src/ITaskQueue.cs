namespace A
{
    /// <summary>
    /// Add returns bool, so ignoring it hides an item that was not queued.
    /// </summary>
    internal interface ITaskQueue
    {
        bool Add(ITaskItem item);

        bool Add(bool runFirst, ITaskItem item);

        void Start();

        void Stop();

        bool IsRunning
        {
            get;
        }

        void Pause();

        void Resume();
    }
}
