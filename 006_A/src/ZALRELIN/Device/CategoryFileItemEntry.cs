namespace ZALRELIN.Device
{
    /// <summary>
    /// The record of a file item that belongs to a media category (MobileFileDataEntryItem).
    /// </summary>
    internal class CategoryFileItemEntry : FileItemEntry
    {
        public MediaCategoryType Category;
    }
}
