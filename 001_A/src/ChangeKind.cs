namespace A
{
    /// <summary>
    /// Single-bit values, so Modified | Moved (12) combines without a named member.
    /// </summary>
    internal enum ChangeKind : int
    {
        None = 0,
        Added = 1,
        Removed = 2,
        Modified = 4,
        Moved = 8
    }
}
