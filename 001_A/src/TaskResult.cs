namespace A
{
    /// <summary>
    /// Succeeded is 0, so a default or unassigned result reads as success.
    /// </summary>
    internal enum TaskResult : int
    {
        Succeeded = 0,
        Failed = 1,
        Canceled = 2
    }
}
