namespace A
{
    using System;

    /// <summary>
    /// Whether a track of a player's database is sound, picture or both (PureMP's MediaClass; AZF.AD).
    /// The library's names: I none, Z audio, AB video, BB both.
    /// </summary>
    [Flags]
    internal enum YYF
    {
        None = 0,
        Audio = 1,
        Video = 2,
        AudioVideo = Audio | Video,

        I = None,
        Z = Audio,
        AB = Video,
        BB = AudioVideo,
    }
}
