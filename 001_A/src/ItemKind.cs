namespace A
{
    /// <summary>
    /// Only 1 and 6 are named; the enum does not reject other ints.
    /// </summary>
    internal enum ItemKind : int
    {
        Track = 1,
        Playlist = 6
    }
}
