namespace A
{
    /// <summary>
    /// Static session slot shared process-wide, with no locking around it.
    /// </summary>
    internal sealed class SharedSession
    {
        internal static TZF Value;
    }
}
