namespace ZALRELIN.Device
{
    /// <summary>
    /// The record of a folder on a device (MobileRemoteDataItem): a category item with its path.
    /// </summary>
    internal class RemotePathItemEntry : CategoryItemEntryBase
    {
        public string Path;
    }
}
