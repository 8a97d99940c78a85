namespace A
{
    /// <summary>
    /// Static context slot; null until assigned, and any assignment replaces it for all readers.
    /// </summary>
    internal sealed class SharedContext
    {
        internal static QZF Value;
    }
}
