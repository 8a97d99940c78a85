namespace A
{
    /// <summary>
    /// Each name mirrors its number from 0 to 8, so an int cast maps directly.
    /// </summary>
    internal enum FormatLevel : int
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6,
        Level7 = 7,
        Level8 = 8
    }
}
