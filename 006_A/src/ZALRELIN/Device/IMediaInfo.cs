namespace ZALRELIN.Device
{
    /// <summary>
    /// The tags of a media item (MobileMediaEntryItem.FromFileData copies them).
    /// </summary>
    internal interface IMediaInfo
    {
        double Duration { get; }

        string Artist { get; }

        string Album { get; }

        string Genre { get; }

        int Year { get; }
    }
}
