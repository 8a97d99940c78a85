namespace A
{
    /// <summary>
    /// Returns an int for a key; no not-found value is fixed here.
    /// </summary>
    internal interface IKeyIndex
    {
        int IndexOf(string key);
    }
}
