namespace A
{
    /// <summary>
    /// Produces one task for each request; Options is read-only through this interface.
    /// </summary>
    internal interface ITaskFactory
    {
        MMK CreateTask(BKK request);

        KYF Options
        {
            get;
        }
    }
}
