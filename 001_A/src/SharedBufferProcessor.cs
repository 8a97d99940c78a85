namespace A
{
    /// <summary>
    /// Static COM reference that every caller shares; it starts null.
    /// </summary>
    internal sealed class SharedBufferProcessor
    {
        internal static IBufferProcessor Value;
    }
}
