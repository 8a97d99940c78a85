namespace A
{
    /// <summary>
    /// Static and unsynchronized, so concurrent writers can overwrite each other's value.
    /// </summary>
    internal sealed class SharedController
    {
        internal static AZF Value;
    }
}
