using System.IO;

namespace A
{
	/// <summary>
	/// The phone's music files, which the counters (YFK) count apart: GZ tells a music file by its
	/// extension, that of an audio content type.
	/// </summary>
	internal static class XEK
	{
		internal static bool GZ(string fileName)
		{
			return RUK.Z(Path.GetExtension(fileName).TrimStart('.')).StartsWith("audio/");
		}
	}
}
