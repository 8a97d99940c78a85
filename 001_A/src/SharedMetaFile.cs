using Syromex.Multimedia.MetaTags;

namespace A
{
    /// <summary>
    /// One shared meta-file reference; reassigning it does not dispose the previous one.
    /// </summary>
    internal sealed class SharedMetaFile
    {
        internal static AbstractMetaFile Value;
    }
}
