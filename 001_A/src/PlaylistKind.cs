namespace A
{
    /// <summary>
    /// Implicit values 0 to 3 pass straight to native calls, so reordering changes them.
    /// </summary>
    internal enum PlaylistKind : int
    {
        Normal,
        Smart,
        Podcast,
        Genius
    }
}
