namespace A
{
    /// <summary>
    /// One static COM reference used by all callers; releasing it invalidates it everywhere.
    /// </summary>
    internal sealed class SharedMediaDatabase
    {
        internal static IMediaDatabase Value;
    }
}
