namespace PureMP
{
    /// <summary>
    /// Some values are combinations: VideoPodcast 6 is Video | Podcast, and ITunesUVideo is ITunesU
    /// | Video.
    /// </summary>
    internal enum MediaType : int
    {
        AudioVideo = 0,
        Audio = 1,
        Video = 2,
        Podcast = 4,
        VideoPodcast = 6,
        Audiobook = 8,
        MusicVideo = 0x20,
        TVShow = 0x40,
        ITunesU = 0x200000,
        ITunesUVideo = 0x200002,

        // The library's names (ZXF: the kind VXF gives a track from its category and class).
        Z = Audio,
        AB = Video,
        BB = Podcast,
        CB = VideoPodcast,
        DB = Audiobook,
        EB = MusicVideo,
        FB = TVShow,
        GB = ITunesU,
        HB = ITunesUVideo
    }
}
