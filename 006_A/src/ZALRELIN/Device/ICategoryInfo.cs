namespace ZALRELIN.Device
{
    /// <summary>
    /// The media category of an item (MobileFileDataEntryItem.FromFileData copies it).
    /// </summary>
    internal interface ICategoryInfo
    {
        MediaCategoryType Category { get; }
    }
}
