namespace A
{
    /// <summary>
    /// Main is 1 and Extended 1000; default(DatabaseKind), which is 0, matches neither.
    /// </summary>
    internal enum DatabaseKind : int
    {
        Main = 1,
        Extended = 1000
    }
}
