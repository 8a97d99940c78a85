namespace ZALRELIN.Device
{
    /// <summary>
    /// The format a DataObject is saved and loaded in.
    /// </summary>
    internal enum SerializeFormat
    {
        Binary
    }
}
