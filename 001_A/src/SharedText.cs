namespace A
{
    /// <summary>
    /// Process-wide static slot that starts null, with no locking around reads or writes.
    /// </summary>
    internal sealed class SharedText
    {
        internal static string Value;
    }
}
