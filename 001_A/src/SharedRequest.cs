namespace A
{
    /// <summary>
    /// One slot for the whole process; each assignment replaces the previous request.
    /// </summary>
    internal sealed class SharedRequest
    {
        internal static BKK Value;
    }
}
