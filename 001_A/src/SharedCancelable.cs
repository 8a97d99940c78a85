namespace A
{
    /// <summary>
    /// Static slot holding whichever operation is currently cancelable; null until set.
    /// </summary>
    internal sealed class SharedCancelable
    {
        internal static ICancelable Value;
    }
}
