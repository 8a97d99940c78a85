namespace IOSConnection
{
    /// <summary>
    /// A step of a connection object's work that its task runs (DeviceTask.Execute, WaitFor): the
    /// host's driver, service and device steps, and a plug-in's own tasks (CustomTask). It is a task
    /// of the program's task framework: its work is I(), or the DLK given.
    /// </summary>
    internal abstract class TaskItem : A.RLK
    {
        protected TaskItem()
            : base(null, null)
        {
        }

        protected TaskItem(A.DLK work, A.BKK callback, object state)
            : base(work, null, callback, state)
        {
        }
    }
}
