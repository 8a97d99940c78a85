namespace A
{
    /// <summary>
    /// SortName is settable, so implementers must accept writes, not only reads.
    /// </summary>
    internal interface ISortNameProvider
    {
        string SortName
        {
            get;
            set;
        }
    }
}
