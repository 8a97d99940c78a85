namespace ZALRELIN.Device
{
    /// <summary>
    /// The record of a category item on a device (MobileRemoveableDataItem): its title and
    /// catalog category.
    /// </summary>
    internal class CategoryItemEntryBase : A.WVD
    {
        public MediaFormat Format;
        public CatalogCategory Category;
        public string Title;
    }
}
