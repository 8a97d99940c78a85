namespace A
{
    using System.Drawing;
    using System.IO;
    using Syromex.Multimedia.MediaInfo;

    /// <summary>A thumbnail the media-info service made, as a picture (readable ThumbnailHelper.ToImage).</summary>
    internal static class UHM
    {
        internal static Bitmap I(IThumbnailPhoto thumbnail)
        {
            using (MemoryStream data = new MemoryStream(thumbnail.Data))
            {
                using (Image image = Image.FromStream(data))
                {
                    return new Bitmap(image);
                }
            }
        }
    }
}
