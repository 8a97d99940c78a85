// The namespaces that 012_A's files name in a using and that no part declares.
namespace ZALRELIN.Device.Media
{
}

namespace ZALRELIN.Device.MediaManager.Media
{
}

namespace ZALRELIN.Device.MediaManager.MetaData.Video
{
}

namespace ZALRELIN.Device.DeviceInfoManager
{
}

namespace ZALRELIN.Utility
{
}

namespace WUL.Multimedia.Graphics
{
}

namespace WUL.Multimedia.SlideShow.Video.Effects
{
}

namespace WUL.Multimedia.SlideShow.Video.Encoding
{
}

namespace WUL.Multimedia.SlideShow.Video.Filters
{
}

namespace WUL.IO
{
}

namespace WVW
{
}
