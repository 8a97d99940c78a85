namespace A
{
    /// <summary>
    /// Single static instance slot; it starts null and has no synchronization.
    /// </summary>
    internal sealed class SharedProvider
    {
        internal static GWD Value;
    }
}
