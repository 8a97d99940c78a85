namespace A
{
    /// <summary>
    /// A shared mutable array: writes by one user change the contents every reader sees.
    /// </summary>
    internal sealed class SharedBuffer
    {
        internal static byte[] Value;
    }
}
