namespace ZALRELIN.Device
{
    /// <summary>
    /// The catalog category of a device folder or category item; a category item is an album
    /// until set otherwise.
    /// </summary>
    internal enum CatalogCategory
    {
        Album
    }
}
