namespace A
{
    /// <summary>
    /// Static slot shared by all threads; null until first assignment.
    /// </summary>
    internal sealed class SharedManager
    {
        internal static YLM Value;
    }
}
