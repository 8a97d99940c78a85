namespace A
{
    /// <summary>
    /// One static COM reference; releasing it affects every user of this slot.
    /// </summary>
    internal sealed class SharedMediaIndex
    {
        internal static IMediaIndex Value;
    }
}
