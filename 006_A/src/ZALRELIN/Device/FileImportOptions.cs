namespace ZALRELIN.Device
{
    /// <summary>
    /// How a file is imported (MobileFileSystem.ImportFileAsync, which the device file system does
    /// not support); no caller names a value.
    /// </summary>
    internal enum FileImportOptions
    {
    }
}
