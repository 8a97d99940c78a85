namespace ZALRELIN.Device
{
    /// <summary>
    /// What form a device item's data has; the items on a device are device objects.
    /// </summary>
    internal enum MediaFormat
    {
        DeviceObject
    }
}
