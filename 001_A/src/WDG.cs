namespace A
{
    /// <summary>
    /// The part's string table (its readable files call it StringTable.Get: one table). Its strings
    /// are read from a resource that is not shipped, so every offset gives the marker "#" followed by
    /// the offset.
    /// </summary>
    internal static class WDG
    {
        internal static string I(int offset)
        {
            return "#" + offset;
        }

        internal static string Get(int offset)
        {
            return I(offset);
        }
    }
}
