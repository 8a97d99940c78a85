namespace iTunesBackupDevice
{
    /// <summary>
    /// The part's string table. Its strings live in an embedded resource that is not shipped, so
    /// every offset gives the marker "#" followed by the offset.
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int offset)
        {
            return "#" + offset;
        }
    }
}
