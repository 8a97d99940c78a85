namespace PureMP
{
    /// <summary>An item with a sort name (A.ISortNameProvider) and an id.</summary>
    internal interface ISortNameItem : A.ISortNameProvider
    {
        int Id { get; set; }
    }
}
