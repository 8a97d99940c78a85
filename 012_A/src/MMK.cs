using System.Drawing.Imaging;
using ZALRELIN.Device.MediaManager.MetaData.Video;

using ZALRELIN.Device;
using ZALRELIN.Device.BlackBerry;
using ZALRELIN.Device.Media;
using ZALRELIN.Device.MediaManager;

using WUL.Multimedia.Graphics;
using WUL.Multimedia.SlideShow;
using WUL.Multimedia.SlideShow.Video;
using WUL.Multimedia.SlideShow.Video.Effects;
using WUL.Multimedia.SlideShow.Video.Encoding;
using WUL.Multimedia.SlideShow.Video.Filters;
using WUL.IO;

using WVW;

namespace A
{
	/// <summary>
	/// Event handler signature taking a sender and EAC arguments, shaped like the standard
	/// EventHandler pattern.
	/// </summary>
	public delegate void CAC(object sender, EAC e);
}
