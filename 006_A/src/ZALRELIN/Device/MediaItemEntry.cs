namespace ZALRELIN.Device
{
    /// <summary>
    /// The record of a media file item (MobileMediaEntryItem): its id on the device and its tags.
    /// </summary>
    internal class MediaItemEntry : CategoryFileItemEntry
    {
        public long Id;
        public double Duration;
        public string Artist;
        public string Album;
        public string Genre;
        public int Year;
    }
}
