namespace A
{
    /// <summary>
    /// Arrays are mutable, so element changes are seen by every reader.
    /// </summary>
    internal sealed class SharedTextArray
    {
        internal static string[] Value;
    }
}
