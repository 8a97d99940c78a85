using System.IO;

namespace A
{
	/// <summary>
	/// File names (009_A's twin: PathHelper): I puts the character given in place of each one a file
	/// name cannot hold; I(folder, parts...) is the path of the parts under the folder.
	/// </summary>
	public static class YTK
	{
		public static string I(string name, char replacement)
		{
			if (string.IsNullOrEmpty(name))
			{
				return name;
			}
			foreach (char invalid in Path.GetInvalidFileNameChars())
			{
				name = name.Replace(invalid, replacement);
			}
			return name;
		}

		public static string I(params string[] parts)
		{
			return Path.Combine(parts);
		}
	}
}
