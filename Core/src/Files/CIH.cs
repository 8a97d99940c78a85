using System.IO;

namespace A
{
	/// <summary>
	/// Storage paths (009_A's twin: RefinementHelper.MakeDirClean): I gives the folder of a phone's
	/// main volume (EPH.XO), without a separator at its end, or an empty string when it has none.
	/// 009_A's EUI joins the folders it copies to with it.
	/// </summary>
	public static class CIH
	{
		public static string I(EPH storage)
		{
			if (storage == null || storage.XO == null || string.IsNullOrEmpty(storage.XO.CB))
			{
				return string.Empty;
			}
			string path = storage.XO.CB.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			return path.Length == 0 ? storage.XO.CB.Substring(0, 1) : path;
		}
	}
}
