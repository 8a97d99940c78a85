using Syromex.Multimedia.MediaInfo;

namespace A
{
    /// <summary>
    /// Shared static reference; it stays null until assigned and is never cleared here.
    /// </summary>
    internal sealed class SharedMediaInfo
    {
        internal static IRemoteMediaInfo Value;
    }
}
