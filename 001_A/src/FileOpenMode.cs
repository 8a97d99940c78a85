namespace A
{
    /// <summary>
    /// Append is 3 and Create 5; no member has value 4.
    /// </summary>
    internal enum FileOpenMode : int
    {
        Read,
        Write,
        ReadWrite,
        Append,
        Create = 5
    }
}
