namespace A
{
    /// <summary>
    /// Value 4 is unnamed, so don't walk sizes by incrementing.
    /// </summary>
    internal enum ArtworkSize : int
    {
        Small = 1,
        Medium = 2,
        Large = 3,
        ExtraLarge = 5
    }
}
