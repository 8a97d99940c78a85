namespace A
{
    using System;

    /// <summary>
    /// The kinds of media of a player's database (PureMP's MediaKind). Each kind's value is the media
    /// type code the database keeps for it, which IPodDevice filters by: Music 1, Movie 2, Podcast 4,
    /// Audiobook 8, ITunesU 16, MusicVideo 32, TVShow 64; All takes every kind. The library's names:
    /// Z All, AB Music, BB Movie, CB Podcast, DB Audiobook, EB ITunesU, FB MusicVideo, GB TVShow, and
    /// IB a rented movie (LBG maps it), which the database keeps under no code.
    /// </summary>
    [Flags]
    internal enum XYF
    {
        None = 0,
        Music = 1,
        Movie = 2,
        Podcast = 4,
        Audiobook = 8,
        ITunesU = 16,
        MusicVideo = 32,
        TVShow = 64,
        MovieRental = 128,
        All = Music | Movie | Podcast | Audiobook | ITunesU | MusicVideo | TVShow,

        Z = All,
        AB = Music,
        BB = Movie,
        CB = Podcast,
        DB = Audiobook,
        EB = ITunesU,
        FB = MusicVideo,
        GB = TVShow,
        IB = MovieRental,
    }
}
